/*
 * Plays the game end to end through its text host: each test starts from Program.Start("SubRosa"),
 * drives the screens with commands such as "press", "type", "choose", "scan", "page" and "back"
 * through Program.Execute, and checks the screen text returned, the console output caught by
 * Printed, or the state of the game manager and card store. NewGame and Play build the longer
 * command runs that many tests share. Tests run one at a time, by the assembly attribute below,
 * because they share static state: the engine loop's object lists, SRGameManager.CurrentGame,
 * PlayerPrefs and Console.Out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Vuforia;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the scenes that the start builds through the commands a player types.
/// </summary>
public class GameTests {
	/// <summary>
	/// Read afresh on each use, so after a restart it gives the manager that is current at that
	/// moment, not the one seen first.
	/// </summary>
	static SRGameManager Game {
		get { return SRGameManager.CurrentGame; }
	}

	static UINavigationController Nav {
		get { return Scenes.Navigation; }
	}

	/// <summary>
	/// xUnit makes a new instance for each test, so every test begins with its own start of the
	/// SubRosa scene.
	/// </summary>
	public GameTests() {
		Program.Start("SubRosa");
	}

	/// <summary>
	/// Only the screen after the last command is returned; the earlier screens are dropped, and no
	/// commands give null.
	/// </summary>
	static string Do(params string[] commands) {
		string screen = null;
		foreach (string command in commands) {
			screen = Program.Execute(command);
		}
		return screen;
	}

	/// <summary>
	/// Console.Out is put back in the finally block, so a failing action cannot leave later tests
	/// writing into this test's StringWriter. The result holds every line printed meanwhile, such
	/// as the "sound:", "log:" and "exception:" lines.
	/// </summary>
	static string Printed(Action action) {
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try {
			action();
		} finally {
			Console.SetOut(console);
		}
		return printed.ToString();
	}

	/// <summary>
	/// A new game of these players, past rules and recruiting, at the first player's turn.
	/// </summary>
	static void NewGame(params string[] names) {
		// Rules are turned off before the new story so that StartGame leads to recruiting rather
		// than the rules screen, as RecruitContinuesToThePlayersTurn checks.
		Game.ShowRules = false;
		Do("press NewStory");
		foreach (string name in names) {
			Do("type PlayerName " + name, "press AddPlayer");
		}
		Do("press StartGame", "press RecruitContinue");
	}

	/// <summary>
	/// Each target is pressed in the order given; the screen returned is the one after
	/// ConfirmTargets.
	/// </summary>
	static string Play(string tag, params string[] targets) {
		Do("press UseCrewAbility", "scan " + tag, "press ConfirmScan");
		foreach (string target in targets) {
			Do("press " + target);
		}
		return Do("press ConfirmTargets");
	}

	[Fact]
	public void SplashesPlayOneAfterAnotherThenTheMainSceneLoads() {
		// Group 1 holds the splash's name, or is empty for the line of the main scene; group 2
		// holds the time in seconds.
		MatchCollection shown = Regex.Matches(Printed(() => Program.Start("Splash")), @"== (?:splash (\w+)|scene SubRosa) at ([\d.]+) s");
		Assert.Equal(new[] { "ZenneRixSplashController", "RENBEVOSplashController", "MonocleSplashController", "" }, shown.Select(m => m.Groups[1].Value));
		float[] at = shown.Select(m => float.Parse(m.Groups[2].Value)).ToArray();
		// Two splashes of roughly 2.9 s are followed by a longer gap of roughly 4.9 s before the
		// main scene; at 1/60 s a frame, the range 2.8 to 2.95 s is about 168 to 177 frames.
		Assert.InRange(at[1] - at[0], 2.8f, 2.95f);
		Assert.InRange(at[2] - at[1], 2.8f, 2.95f);
		Assert.InRange(at[3] - at[2], 4.8f, 4.95f);
		Assert.IsType<MainMenuViewController>(Nav.currentController);
	}

	[Fact]
	public void MainMenuLoadsTheCardsAndOpensItsScreensWithBackHiddenThereOnly() {
		// Clearing the private singleton makes the next start prove that the main menu creates the
		// card store itself, not just reuses one left from the constructor's start.
		FieldInfo store = typeof(SRCardStore).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static);
		store.SetValue(null, null);
		Program.Start("SubRosa");
		Assert.NotNull(store.GetValue(null));
		// The Back button must be missing on the main menu and present on every other screen
		// reached from it.
		Assert.DoesNotContain("[Back]", Program.Screen());
		Assert.Contains("== SRSetupViewController", Do("press NewStory"));
		Assert.Contains("[Back]", Program.Screen());
		Assert.Contains("== SettingsViewController", Do("back", "press Settings"));
		Assert.Contains("== SRAboutViewController", Do("back", "press About"));
		Assert.Contains("== SRCardScanViewController", Do("back", "press CardScanIn"));
	}

	[Fact]
	public void SettingsSaveSoundsAndStartOrStopTheMusicAtOnce() {
		// Both preferences are set to 1 first, so loading the scene starts the music.
		PlayerPrefs.SetInt("isbgmEnabled", 1);
		PlayerPrefs.SetInt("issfxEnabled", 1);
		Game.ShowRules = true;
		Assert.Contains("sound: plays music", Printed(() => Program.Start("SubRosa")));
		Do("press Settings");
		Assert.Contains("sound: stops music", Printed(() => Do("toggle Music")));
		// GetInt's default is 1, so reading 0 proves the toggle wrote the preference.
		Assert.Equal(0, PlayerPrefs.GetInt("isbgmEnabled", 1));
		// A restart with the preference at 0 must not start the music.
		Assert.DoesNotContain("sound: plays music", Printed(() => Program.Start("SubRosa")));
		Do("press Settings");
		Assert.Contains("sound: plays music", Printed(() => Do("toggle Music")));
		Do("toggle SoundEffects");
		Assert.Equal(0, PlayerPrefs.GetInt("issfxEnabled", 1));
		Do("toggle ShowRules");
		Assert.False(Game.ShowRules);
		Assert.Contains("SoundEffects: off", Do("back", "press Settings"));
		Assert.Contains("== MainMenuViewController", Do("press Back"));
	}

	[Fact]
	public void AboutContinuesToRecruitingAndBacksToTheMenu() {
		Assert.Contains("== MainMenuViewController", Do("press About", "back"));
		Assert.Contains("== SRRecruitViewController", Do("press About", "press AboutContinue"));
	}

	[Fact]
	public void SetupAddsPlayersByNameAndHouseAndStartsTheGame() {
		Game.ShowRules = true;
		// Start Game stays disabled while fewer than two players are set up.
		Assert.Contains("[StartGame] Start Game (disabled)", Do("press NewStory"));
		string screen = Do("type PlayerName Ann", "press AddPlayer");
		Assert.Contains("House: Select A House | <House Viejo> | House Inari | House Kwaku | House Allard", screen);
		Assert.Contains("[StartGame] Start Game (disabled)", screen);
		// Choosing option 0, "Select A House", and adding must not add a player: the count stays
		// at one.
		Do("choose House 0", "press AddPlayer");
		Assert.Single(Game.players);
		// An empty name with House Inari chosen gives a player named after the house.
		screen = Do("type PlayerName", "choose House 2", "press AddPlayer");
		Assert.Equal(new[] { "Ann", "House Inari" }, Game.players.Select(p => p.PlayerName));
		Assert.Equal(HouseType.INARI, Game.players[1].AccountHouseType);
		// The "\n" right after "Start Game" shows the "(disabled)" mark is gone now that two
		// players exist.
		Assert.Contains("[StartGame] Start Game\n", screen);
		Assert.Contains("== SRRulesViewController", Do("press StartGame"));
		Assert.Equal("Ann", Game.CurrentPlayer.PlayerName);
		Game.ShowRules = false;
		// Five presses with no names give five players, and the fifth press goes straight to
		// recruiting; the count of 5 shows the earlier game's two players were cleared.
		Do("back", "press NewStory", "press AddPlayer", "press AddPlayer", "press AddPlayer", "press AddPlayer");
		Assert.Contains("== SRRecruitViewController", Do("press AddPlayer"));
		Assert.Equal(5, Game.players.Count);
	}

	[Fact]
	public void PlayerNamesPanelRegistersAPlayerForEveryHouse() {
		Do("press NewStory", "type PlayerName Ann", "press AddPlayer");
		// FillNames copies the name typed so far into the first name input.
		Assert.Contains("NameInput1: \"Ann\"", Do("press FillNames"));
		Do("type NameInput2 Zed", "press ConfirmNames");
		// Ann was added once before the panel and once from NameInput1; inputs left empty take the
		// names of their houses.
		Assert.Equal(new[] { "Ann", "Ann", "Zed", "House Inari", "House Kwaku", "House Allard" }, Game.players.Select(p => p.PlayerName));
	}

	[Fact]
	public void RulesContinueToRecruitingAndTurnTheRulesOff() {
		Game.ShowRules = true;
		Do("press NewStory", "press AddPlayer", "press AddPlayer", "press StartGame");
		Assert.Contains("== SRRecruitViewController", Do("press RulesContinue"));
		Assert.False(Game.ShowRules);
	}

	[Fact]
	public void RecruitContinuesToThePlayersTurn() {
		Game.ShowRules = false;
		Do("press NewStory", "press AddPlayer", "press AddPlayer", "press StartGame");
		Assert.Contains("== SRPlayersTurnViewController", Do("press RecruitContinue"));
	}

	[Fact]
	public void PlayersTurnTakesContractsInTurnAndAsksBeforeLeaving() {
		NewGame("Ann", "Bob");
		// With no house chosen, the first player shows House Miled.
		Assert.Contains("TurnTitle: Ann's turn\n  TurnHouse: House Miled", Program.Screen());
		string screen = Do("press TakeAContract");
		// Taking a contract offers only OK, with no way to cancel.
		Assert.Contains("[TurnModalConfirm] OK", screen);
		Assert.DoesNotContain("TurnModalCancel", screen);
		Assert.Contains("TurnTitle: Bob's turn", Do("press TurnModalConfirm"));
		Assert.True(Game.GetRoundTurns().Single().ClaimedContract);
		// Going back during a turn asks for confirmation, and cancelling closes the dialog without
		// leaving.
		Assert.Contains("Are You Sure", Do("back"));
		Assert.DoesNotContain("TurnModal", Do("press TurnModalCancel"));
		Assert.Contains("== SRRoundResultsViewController", Do("press TakeAContract", "press TurnModalConfirm"));
		// With two players, page 1 is the last results page and holds FinishRound; Back from
		// recruiting leaves for the main menu only after the confirmation.
		Assert.Contains("== MainMenuViewController", Do("page 1", "press FinishRound", "press RecruitContinue", "press Back", "press TurnModalConfirm"));
	}

	[Fact]
	public void CardScanFlipsTheSeenCardAndTargetsExactlyWhatItNeeds() {
		NewGame("Ann", "Bob", "Cy");
		// Before UseCrewAbility the camera is off, so the scan is refused.
		Assert.StartsWith("the camera is off", Do("scan spy"));
		Assert.Contains("ScanTitle: Scan A Card\n  CardBack", Do("press UseCrewAbility"));
		string screen = Do("scan spy");
		Assert.Contains("ScanTitle: Play This Card?\n  CardFront: spy", screen);
		Assert.Contains("CardFront: courtier", Do("press Rescan", "scan courtier"));
		Assert.Contains("Scan A Card", Do("back"));
		// The spy targets two players; Cy, the third player, is listed as Target3.
		screen = Do("scan spy", "press ConfirmScan");
		Assert.Contains("[Target3] Cy", screen);
		Assert.DoesNotContain("ConfirmTargets", screen);
		Assert.DoesNotContain("ConfirmTargets", Do("press Target1"));
		// ConfirmTargets appears only once exactly two targets are picked, not after one.
		Assert.Contains("[ConfirmTargets]", Do("press Target2"));
		Assert.Contains("Bob's turn", Do("press ConfirmTargets"));
		SRAccountTurn turn = Game.GetRoundTurns().Single();
		Assert.Equal("spy", turn.CrewMemberCard.Tag);
		Assert.Equal(new[] { "Ann", "Bob" }, turn.TargetedPlayers.Select(p => p.PlayerName));
		// The knight targets every player, so no target buttons are shown and confirming is
		// offered at once.
		screen = Do("press UseCrewAbility", "scan knight", "press ConfirmScan");
		Assert.Contains("Targets All Players", screen);
		Assert.DoesNotContain("[Target1]", screen);
		Assert.Contains("[ConfirmTargets]", screen);
		Assert.Contains("Scan A Card", Do("back"));
		// Two steps back return from targeting to scanning and then to the turn without playing a
		// card.
		Assert.Contains("Bob's turn", Do("back"));
		Assert.Contains("Cy's turn", Play("knight"));
		Assert.Empty(Game.GetRoundTurns()[1].TargetedPlayers);
		// Cy is the last of three players, so playing the pilot ends the round at the results.
		Assert.Contains("== SRRoundResultsViewController", Play("pilot"));
	}

	[Fact]
	public void CardScanSetsUpTheTilesItAddsForPlayersBeyondTheScenes() {
		NewGame("Ann", "Bob", "Cy");
		Transform tiles = Nav.cardScanViewController.PossibleTargets.transform;
		// Tiles 1 to 4 are destroyed so that the third player's tile must be made anew; Destroy
		// only marks them, and they are removed at the end of a frame.
		for (int i = 1; i < 5; i++) {
			Object.Destroy(tiles.GetChild(i).gameObject);
		}
		Assert.Contains("[Target_Panel(Clone)] Cy", Do("press UseCrewAbility", "scan spy", "press ConfirmScan"));
		// The tiles are pressed directly; in this test, child 1 and child 2 stand for Bob and Cy,
		// as the assertion below checks.
		tiles.GetChild(1).GetComponent<SREffectTarget>().MyButtonPressed();
		tiles.GetChild(2).GetComponent<SREffectTarget>().MyButtonPressed();
		Assert.Contains("Bob's turn", Do("press ConfirmTargets"));
		Assert.Equal(new[] { "Bob", "Cy" }, Game.GetRoundTurns().Single().TargetedPlayers.Select(p => p.PlayerName));
	}

	[Fact]
	public void CardFlipTurnsTheShowingSideEdgeOnBeforeTheOtherTurnsIn() {
		SRCardScanContainer card = Nav.cardScanViewController.CardContainer.GetComponent<SRCardScanContainer>();
		card.ResetCard();
		card.ShowCardFace("spy");
		// 0.2 s rounds to 12 frames of 1/60 s; the back must still be showing, turned edge on
		// between 1 and 89 degrees.
		EngineLoop.Run(0.2f);
		Assert.True(card.CardBackImage.gameObject.activeSelf);
		Assert.InRange(card.CardBackImage.transform.rotation.eulerAngles.y, 1f, 89f);
		// 0.4 s, or 24 more frames, lets the first flip finish before the card is flipped back.
		EngineLoop.Run(0.4f);
		card.ShowCardBack();
		EngineLoop.Run(0.2f);
		Assert.True(card.CardFrontImage.gameObject.activeSelf);
		// Halfway back, the front is the side still turned, at an angle between 271 and 359
		// degrees.
		Assert.InRange(card.CardFrontImage.transform.rotation.eulerAngles.y, 271f, 359f);
	}

	[Fact]
	public void RoundResultsShowPlaysByInitiativeAndClaimsLastThenFinishOrEnd() {
		NewGame("Ann", "Bob", "Cy");
		Do("press TakeAContract", "press TurnModalConfirm");
		// Ann claims a contract, Bob plays the courtier on Ann, and Cy plays the spy on Ann and
		// Bob.
		Play("courtier", "Target1");
		string screen = Play("spy", "Target1", "Target2");
		Assert.Contains("Result1Title: The Spy\n  Result1Effect: Cy turns Ann and Bob against each other.", screen);
		Assert.Contains("Result2Effect: Bob spreads a rumour about Ann.", screen);
		Assert.Contains("Result3Title: Ann\n  Result3Effect: Chose Not To Play A Crew Member", screen);
		// Three results fill pages 0 to 2, and FinishRound shows only on the last page.
		Assert.DoesNotContain("[FinishRound]", screen);
		Assert.Contains("[FinishRound]", Do("page 2"));
		Assert.DoesNotContain("[EndGame]", Do("page 1"));
		Assert.Contains("== SRRecruitViewController", Do("page 2", "press FinishRound"));
		Assert.Empty(Game.GetRoundTurns());
		Assert.Equal("Ann", Game.CurrentPlayer.PlayerName);
		Do("press RecruitContinue");
		// In the second round every player claims a contract, after which EndGame is offered on
		// the last page and asks for confirmation.
		Do("press TakeAContract", "press TurnModalConfirm", "press TakeAContract", "press TurnModalConfirm", "press TakeAContract", "press TurnModalConfirm");
		Assert.Contains("End the game?", Do("page 2", "press EndGame"));
		Assert.DoesNotContain("End the game?", Do("press EndGameCancel"));
		Assert.Contains("== SREndGameViewController", Do("press EndGame", "press EndGameConfirm"));
	}

	[Fact]
	public void EndOfGameReturnsToTheMenu() {
		NewGame("Ann", "Bob");
		Do("press TakeAContract", "press TurnModalConfirm", "press TakeAContract", "press TurnModalConfirm");
		Do("page 1", "press EndGame", "press EndGameConfirm");
		Assert.Contains("== MainMenuViewController", Do("press MainMenu"));
		// Presenting the end screen directly, outside a game, must still lead back to the menu.
		Nav.PresentViewController(Nav.endGameViewController);
		Assert.Contains("== MainMenuViewController", Do("back"));
	}

	[Fact]
	public void CardTargetViewLogsTheCardOfItsArgumentsAndBacksToScanning() {
		// The scanned card is passed by tag under the view's argument key; the view logs the
		// card's title.
		Dictionary<string, object> arguments = new Dictionary<string, object> { { SRCardTargetPlayersViewController.ARGS_KEY_SCANNED_CARD, "knight" } };
		Assert.Contains("DisplayTargets() The Knight", Printed(() => Nav.PresentViewController(Nav.cardTargetPlayersViewController, UITransitionType.NONE, arguments)));
		Assert.Contains("== SRCardScanViewController", Do("back"));
	}

	[Fact]
	public void EscapeAndTheBackButtonReachTheCurrentScreen() {
		// "back" and the Back button must both take Settings back to the main menu.
		Assert.Contains("== MainMenuViewController", Do("press Settings", "back"));
		Assert.Contains("== MainMenuViewController", Do("press Settings", "press Back"));
	}

	[Fact]
	public void CardStoreFindsCardsByTag() {
		// Contracts and crew members are looked up apart: a tag of the other kind gives null.
		Assert.Equal("The Spy", SRCardStore.Instance.GetCardCrewMemberByTag("spy").Title);
		Assert.Equal(SRCardCrewMemberTarget.TWO, SRCardStore.Instance.GetCardCrewMemberByTag("spy").Target);
		Assert.Equal(1, SRCardStore.Instance.GetCardContractByTag("heist").Requirement.Knight);
		Assert.Null(SRCardStore.Instance.GetCardCrewMemberByTag("heist"));
		Assert.Null(SRCardStore.Instance.GetCardContractByTag("spy"));
	}

	[Fact]
	public void ButtonsClickWhenSoundEffectsAreOnAndSixtyFramesAreAsked() {
		// A frame rate of 30 set before the start must be replaced by 60.
		Application.targetFrameRate = 30;
		Program.Start("SubRosa");
		Assert.Equal(60, Application.targetFrameRate);
		PlayerPrefs.SetInt("issfxEnabled", 1);
		Assert.Contains("sound: click", Printed(() => Do("press About")));
		// The preference is read at each press, so turning it off silences the next click without
		// a restart.
		PlayerPrefs.SetInt("issfxEnabled", 0);
		Assert.DoesNotContain("sound: click", Printed(() => Do("press AboutContinue")));
	}

	[Fact]
	public void GameManagerKeepsTurnOrderAndEndsRounds() {
		SRCardContract heist = SRCardStore.Instance.GetCardContractByTag("heist");
		Game.SetupNewGame();
		// A claim before StartGame records no turn.
		Game.ClaimContract(heist);
		Assert.Empty(Game.GetRoundTurns());
		Game.AddNewPlayer("A", HouseType.MILED);
		Game.AddNewPlayer("B", HouseType.VIEJO);
		Game.AddNewPlayer("C", HouseType.INARI);
		Game.StartGame();
		Game.ClaimContract(heist);
		Assert.Same(heist, Game.players[0].ClaimedContracts.Single());
		Assert.Equal("B", Game.NextPlayerForRound().PlayerName);
		Game.PlayCrewMember(SRCardStore.Instance.GetCardCrewMemberByTag("pilot"), new List<Account>());
		Assert.Equal("C", Game.NextPlayerForRound().PlayerName);
		// Claiming with null still takes up C's turn, so with all three played no player is left
		// for the round.
		Game.ClaimContract(null);
		Assert.Null(Game.NextPlayerForRound());
		Assert.Equal(new[] { "A", "B", "C" }, Game.GetRoundTurns().Select(t => t.Player.PlayerName));
		Game.EndRound();
		Assert.Empty(Game.GetRoundTurns());
		Assert.Equal("A", Game.CurrentPlayer.PlayerName);
	}

	[Fact]
	public void ResultPagesFollowTheRoundAfterASmallerOne() {
		NewGame("Ann", "Bob");
		Do("press TakeAContract", "press TurnModalConfirm", "press TakeAContract", "press TurnModalConfirm");
		// A two-player game is ended before a five-player game begins.
		Do("page 1", "press EndGame", "press EndGameConfirm", "press MainMenu", "press NewStory", "press AddPlayer", "press AddPlayer", "press AddPlayer", "press AddPlayer", "press AddPlayer", "press RecruitContinue");
		for (int i = 0; i < 5; i++) {
			Do("press TakeAContract", "press TurnModalConfirm");
		}
		// With five results the last page is page 4, so the paging follows the new round's size
		// rather than the old one's.
		Assert.Contains("[FinishRound]", Do("page 4"));
	}

	[Fact]
	public void ARManagerDropsCardsSeenWhileNotScanning() {
		// The frame runs the manager's Start after Instantiate has woken it.
		ARManager manager = Object.Instantiate(Resources.Load("ARManager") as GameObject).GetComponent<ARManager>();
		EngineLoop.RunFrame();
		List<string> found = new List<string>();
		manager.OnCardFoundDelegate = found.Add;
		manager.OnCardFound("spy");
		// While not scanning, the card found is dropped and the camera refuses to show one;
		// "pilot" alone in the list shows "spy" was not kept for later.
		Assert.False(VuforiaRuntime.Instance.ShowCard("spy"));
		manager.StartScanning();
		Assert.True(VuforiaRuntime.Instance.ShowCard("pilot"));
		Assert.Equal(new[] { "pilot" }, found);
		Object.Destroy(manager.gameObject);
	}

	/// <summary>
	/// Logs each appearance call and each back press under its object's name, sharing one list
	/// between controllers.
	/// </summary>
	class Recorder : UIViewController {
		public List<string> log;

		public override void ViewWillAppear() {
			base.ViewWillAppear();
			log.Add(gameObject.name + " will appear");
		}

		public override void ViewDidAppear() {
			log.Add(gameObject.name + " did appear");
		}

		public override void ViewWillDisappear() {
			log.Add(gameObject.name + " will disappear");
		}

		public override void ViewDidDisappear() {
			base.ViewDidDisappear();
			log.Add(gameObject.name + " did disappear");
		}

		public override void OnBackPressed() {
			log.Add(gameObject.name + " back");
		}
	}

	[Fact]
	public void NavigationOrdersAppearingAndTakesEscapeOncePerPress() {
		List<string> log = new List<string>();
		Recorder a = new GameObject("A").AddComponent<Recorder>();
		Recorder b = new GameObject("B").AddComponent<Recorder>();
		a.log = b.log = log;
		// A is presented and the log cleared, so only the switch from A to B is recorded.
		Nav.PresentViewController(a);
		log.Clear();
		Nav.PresentViewController(b);
		Assert.Equal(new[] { "A will disappear", "B will appear", "A did disappear", "B did appear" }, log);
		Assert.False(a.gameObject.activeSelf);
		// The hidden controller is deactivated and loses its navigation controller.
		Assert.Null(a.navigationController);
		log.Clear();
		// Input.down is cleared each frame, so GetKeyDown reads true in frames 1, 2 and 4; the
		// second press comes with no release in between.
		EngineLoop.PressKey(KeyCode.Escape);
		EngineLoop.RunFrame();
		EngineLoop.PressKey(KeyCode.Escape);
		EngineLoop.RunFrame();
		EngineLoop.ReleaseKey(KeyCode.Escape);
		EngineLoop.RunFrame();
		EngineLoop.PressKey(KeyCode.Escape);
		EngineLoop.RunFrame();
		// Only two backs: the press that came while Escape was still held counts for nothing, and
		// the press after the release counts again.
		Assert.Equal(new[] { "B back", "B back" }, log);
	}
}
