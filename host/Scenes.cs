// Part of the start, playing the Unity engine's part: builds the game's two scenes and its two
// prefabs in code, wired as the editor would have wired them. No scene file is read.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Vuforia;

/// <summary>
/// Program reads the built UI through Navigation and PersistentUI, both set by BuildMain. BuildMain
/// must also run before the Target_Panel prefab is built, since every button adds a listener on the
/// audio manager that BuildMain creates.
/// </summary>
public static class Scenes {
	public static UINavigationController Navigation;
	public static SRPersistentUI PersistentUI;
	static AudioManager audio;

	/// <summary>
	/// Ties the scene and prefab names to their builders; Program calls this once, before its first
	/// scene load.
	/// </summary>
	public static void Register() {
		EngineLoop.AddScene("Splash", BuildSplash);
		EngineLoop.AddScene("SubRosa", BuildMain);
		EngineLoop.AddPrefab("ARManager", BuildARManager);
		// Each build makes a fresh unparented tile named as a clone, with the same button and
		// label as the Target tiles.
		EngineLoop.AddPrefab("Target_Panel", () => Tile("Target_Panel(Clone)", null).gameObject);
	}

	/// <summary>
	/// Objects are active unless false is passed; the screens and modals passed false start hidden.
	/// </summary>
	static GameObject Make(string name, Transform parent, bool active = true) {
		GameObject gameObject = new GameObject(name);
		gameObject.AddComponent<RectTransform>();
		gameObject.transform.parent = parent;
		gameObject.SetActive(active);
		return gameObject;
	}

	static T Add<T>(string name, Transform parent, bool active = true) where T : Component, new() {
		return Make(name, parent, active).AddComponent<T>();
	}

	static Text Label(string name, Transform parent, string text = "") {
		Text label = Add<Text>(name, parent);
		label.text = text;
		return label;
	}

	/// <summary>
	/// A button with a Text label; every button clicks as it is pressed.
	/// </summary>
	static Button Press(GameObject gameObject, UnityAction action, string label) {
		Button button = gameObject.AddComponent<Button>();
		// The label is a child named after the button plus Label; Program reads it when it prints
		// the button.
		Label(gameObject.name + "Label", gameObject.transform, label);
		button.onClick.AddListener(audio.PlayButtonClickSound);
		button.onClick.AddListener(action);
		return button;
	}

	static Button Press(string name, Transform parent, UnityAction action, string label) {
		return Press(Make(name, parent), action, label);
	}

	static Toggle Switch(string name, Transform parent, UnityAction<bool> action) {
		Toggle toggle = Add<Toggle>(name, parent);
		toggle.onValueChanged.AddListener(action);
		return toggle;
	}

	/// <summary>
	/// Listeners receive the new value; callers below wrap handlers that take none in a lambda that
	/// drops it.
	/// </summary>
	static InputField Field(string name, Transform parent, UnityAction<string> endEdit) {
		InputField field = Add<InputField>(name, parent);
		field.onEndEdit.AddListener(endEdit);
		return field;
	}

	/// <summary>
	/// An effect target that is its own button: pressing it calls MyButtonPressed, and its empty
	/// label becomes PlayerNameText, so setting that text names the tile.
	/// </summary>
	static SREffectTarget Tile(string name, Transform parent) {
		SREffectTarget tile = Add<SREffectTarget>(name, parent);
		tile.PlayerNameText = Press(tile.gameObject, tile.MyButtonPressed, "").GetComponentInChildren<Text>();
		return tile;
	}

	static void BuildSplash() {
		// All three splash controllers start inactive; only the root is active, holding them
		// through its three fields.
		Transform canvas = Make("SplashCanvas", null).transform;
		ZenneRixSplashController zenneRix = Add<ZenneRixSplashController>("ZenneRixSplash", canvas, false);
		zenneRix.BaseImage = Add<Image>("ZenneRixImage", zenneRix.transform);
		zenneRix.Black = Add<Image>("ZenneRixBlack", zenneRix.transform);
		RENBEVOSplashController renbevo = Add<RENBEVOSplashController>("RENBEVOSplash", canvas, false);
		renbevo.Logo = Add<Image>("RENBEVOLogo", renbevo.transform);
		renbevo.Black = Add<Image>("RENBEVOBlack", renbevo.transform);
		MonocleSplashController monocle = Add<MonocleSplashController>("MonocleSplash", canvas, false);
		monocle.blackImage = Add<Image>("MonocleBlack", monocle.transform);
		monocle.iconImage = Add<Image>("MonocleIcon", monocle.transform);
		monocle.logoImage = Add<Image>("MonocleLogo", monocle.transform);
		monocle.maskImage = Add<Image>("MonocleMask", monocle.transform);
		SplashRootController root = Add<SplashRootController>("SplashRoot", canvas);
		root.ZenneRix = zenneRix;
		root.RENBEVOGames = renbevo;
		root.SolriDor = monocle;
	}

	static void BuildMain() {
		// The audio manager comes first because every Press from here on adds its click listener;
		// the music clip is also loaded into the music source.
		audio = new GameObject("Audio").AddComponent<AudioManager>();
		audio.musicSource = audio.gameObject.AddComponent<AudioSource>();
		audio.sfxSource = audio.gameObject.AddComponent<AudioSource>();
		audio.bgmClip = audio.musicSource.clip = new AudioClip { name = "music" };
		audio.buttonClickClip = new AudioClip { name = "click" };
		new GameObject("FPS60").AddComponent<FPS60Component>();
		Transform canvas = Make("Canvas", null).transform;
		PersistentUI = Add<SRPersistentUI>("PersistentUI", canvas);
		PersistentUI.backButton = Press("Back", PersistentUI.transform, PersistentUI.OnBackPressed, "Back");
		// PersistentUI and Program share this one navigation controller, through its field and
		// through Navigation.
		UINavigationController nav = PersistentUI.navigationController = new GameObject("Navigation").AddComponent<UINavigationController>();

		// The main menu is both the menu screen and the screen shown first; it starts hidden.
		MainMenuViewController menu = nav.mainMenuViewController = Add<MainMenuViewController>("MainMenuScreen", canvas, false);
		nav.initialViewController = menu;
		Press("NewStory", menu.transform, menu.NewStoryPressed, "New Story");
		Press("Settings", menu.transform, menu.SettingsPressed, "Settings");
		Press("About", menu.transform, menu.AboutPressed, "About");
		Press("CardScanIn", menu.transform, menu.CardScanInPressed, "Card Scan In");

		SettingsViewController settings = nav.settingsViewController = Add<SettingsViewController>("SettingsScreen", canvas, false);
		settings.audioManager = audio;
		// Two toggles go straight to the audio manager, the third to the settings screen; each
		// listener receives the toggle's new state.
		settings.sfxToggle = Switch("SoundEffects", settings.transform, audio.OnToggleSFX);
		settings.bgmToggle = Switch("Music", settings.transform, audio.OnToggleBGM);
		settings.showRulesToggle = Switch("ShowRules", settings.transform, settings.OnShowRulesToggle);

		SRAboutViewController about = nav.aboutViewController = Add<SRAboutViewController>("AboutScreen", canvas);
		Label("AboutText", about.transform, "A game of five houses, their crews and their contracts.");
		Press("AboutContinue", about.transform, about.OnAboutComplete, "Continue");

		SRRulesViewController rules = nav.rulesViewController = Add<SRRulesViewController>("RulesScreen", canvas);
		rules.TitleLabel = Label("RulesTitle", rules.transform, "Rules");
		Label("RulesText", rules.transform, "Each turn, play a crew member or take a contract.");
		Press("RulesContinue", rules.transform, rules.OnRulesComplete, "Continue");

		SRSetupViewController setup = nav.setupViewController = Add<SRSetupViewController>("SetupScreen", canvas);
		SRPlayerCreateScreen create = setup.playerCreateScreen = Add<SRPlayerCreateScreen>("PlayerCreate", setup.transform);
		// The lambda drops the typed text, since OnInputTextEdited takes no argument.
		create.PlayerNameInputField = Field("PlayerName", create.transform, text => create.OnInputTextEdited());
		// No options are added here, so 'choose House N' is refused until the dropdown holds some;
		// a chosen index goes to OnDropdownSelected.
		create.HouseSelectionDropdown = Add<Dropdown>("House", create.transform);
		create.HouseSelectionDropdown.onValueChanged.AddListener(create.OnDropdownSelected);
		create.confirmButton = Press("AddPlayer", create.transform, create.OnCompleteButtonPressed, "Add Player");
		create.StartGameRequestButton = Press("StartGame", create.transform, create.OnStartGameButtonPressed, "Start Game");
		SRPlayerNamesPanel names = Add<SRPlayerNamesPanel>("PlayerNames", setup.transform);
		// One name panel per house in enum order, so NamePanel1 is MILED and NamePanel5 ALLARD;
		// Character1 to Character5 take the panels by index.
		HouseType[] houses = { HouseType.MILED, HouseType.VIEJO, HouseType.INARI, HouseType.KWAKU, HouseType.ALLARD };
		SRPlayerNameCharacterPanel[] panels = new SRPlayerNameCharacterPanel[houses.Length];
		for (int i = 0; i < houses.Length; i++) {
			SRPlayerNameCharacterPanel panel = panels[i] = Add<SRPlayerNameCharacterPanel>("NamePanel" + (i + 1), names.transform);
			panel.PlayerHouseType = houses[i];
			panel.HouseNameText = Label("HouseName" + (i + 1), panel.transform);
			// panel is declared inside the loop, so each lambda captures its own panel and
			// NameInput3 updates NamePanel3 only; a variable shared across iterations would send
			// every edit to the last panel.
			panel.PlayerName = Field("NameInput" + (i + 1), panel.transform, text => panel.SetPlayerName());
		}
		names.Character1 = panels[0];
		names.Character2 = panels[1];
		names.Character3 = panels[2];
		names.Character4 = panels[3];
		names.Character5 = panels[4];
		Press("FillNames", names.transform, names.InitializePanel, "Fill Names");
		Press("ConfirmNames", names.transform, names.ConfirmPlayers, "Confirm Names");

		SRRecruitViewController recruit = nav.recruitViewController = Add<SRRecruitViewController>("RecruitScreen", canvas, false);
		Label("RecruitText", recruit.transform, "Recruit your crew");
		Press("RecruitContinue", recruit.transform, recruit.OnRecruitedPressed, "Continue");

		SRPlayersTurnViewController turn = nav.playersTurnViewController = Add<SRPlayersTurnViewController>("PlayersTurnScreen", canvas, false);
		turn.TitleLabel = Label("TurnTitle", turn.transform);
		turn.HouseLabel = Label("TurnHouse", turn.transform);
		turn.HouseAvatar = Add<Image>("HouseAvatar", turn.transform);
		Press("UseCrewAbility", turn.transform, turn.UseCrewAbilityPressed, "Use Crew Ability");
		Press("TakeAContract", turn.transform, turn.TakeAContractPressed, "Take A Contract");
		// The modal starts hidden; its Confirm and Cancel buttons are printed only while it is
		// active.
		turn.ModalPopup = Make("TurnModal", turn.transform, false);
		turn.ModalTitleLabel = Label("TurnModalTitle", turn.ModalPopup.transform);
		turn.ConfirmButton = Press("TurnModalConfirm", turn.ModalPopup.transform, turn.ConfirmReturnToMainMenuPressed, "Confirm");
		turn.CancelButton = Press("TurnModalCancel", turn.ModalPopup.transform, turn.CancelReturnToMainMenuPressed, "Cancel");

		SRCardScanViewController scan = nav.cardScanViewController = Add<SRCardScanViewController>("CardScanScreen", canvas);
		scan.TitleLabel = Label("ScanTitle", scan.transform);
		// The cast holds because Make gave the object a RectTransform.
		scan.CardContainer = (RectTransform)Make("CardContainer", scan.transform).transform;
		SRCardScanContainer card = scan.CardContainer.gameObject.AddComponent<SRCardScanContainer>();
		card.CardFrontImage = Add<Image>("CardFront", scan.CardContainer);
		card.CardBackImage = Add<Image>("CardBack", scan.CardContainer);
		// Named sprites let Program print an image by its sprite name, so the card back prints as
		// 'card back'.
		card.CardBackImage.sprite = new Sprite { name = "card back" };
		scan.IsConfirmScanButtonsContainer = Make("ConfirmScanButtons", scan.transform);
		Press("ConfirmScan", scan.IsConfirmScanButtonsContainer.transform, scan.ConfirmScanResultPressed, "Play This Card");
		Press("Rescan", scan.IsConfirmScanButtonsContainer.transform, scan.ReScanPressed, "Rescan");
		scan.PossibleTargets = Make("PossibleTargets", scan.transform);
		// Offset by -300 in y, well inside Program's 1500 bound, so the tiles print and can be
		// pressed while the screen sits near the origin.
		scan.PossibleTargets.transform.localPosition = new Vector3(0f, -300f, 0f);
		for (int i = 1; i <= 5; i++) {
			// Five tiles, Target1 to Target5, with empty labels until something names them.
			Tile("Target" + i, scan.PossibleTargets.transform);
		}
		scan.IsTargetingButtonsContainer = Make("TargetingButtons", scan.transform);
		Press("ConfirmTargets", scan.IsTargetingButtonsContainer.transform, scan.ConfirmTargetsPressed, "Confirm Targets");

		SRCardTargetPlayersViewController targets = nav.cardTargetPlayersViewController = Add<SRCardTargetPlayersViewController>("TargetPlayersScreen", canvas, false);
		targets.ChooseOpponentsLabel = Label("ChooseOpponents", targets.transform, "Choose Opponents");
		targets.houseController = Add<SRSelectHouseController>("SelectHouse", targets.transform);

		SRRoundResultsViewController results = nav.roundResultsViewController = Add<SRRoundResultsViewController>("RoundResultsScreen", canvas, false);
		results.DescriptionLabel = Label("ResultsDescription", results.transform, "This round's plays");
		SRPlayedCardsController played = results.PlayedCardsController = Add<SRPlayedCardsController>("PlayedCards", results.transform);
		// One page view serves both controllers; each page change calls ResultSelectionChanged,
		// dropping the page number the event passes.
		played.horizontalScrollSnap = results.ScrollSnapper = played.gameObject.AddComponent<HorizontalScrollSnap>();
		played.horizontalScrollSnap.onPageChanged.AddListener(page => results.ResultSelectionChanged());
		played.SnapContent = Make("SnapContent", played.transform);
		played.resultPanels = new SRResultsPanel[5];
		for (int i = 0; i < played.resultPanels.Length; i++) {
			SRResultsPanel panel = played.resultPanels[i] = Add<SRResultsPanel>("Result" + (i + 1), played.SnapContent.transform);
			panel.CardImage = Add<Image>("Result" + (i + 1) + "Image", panel.transform);
			panel.CardBlackout = Add<Image>("Result" + (i + 1) + "Blackout", panel.transform);
			panel.CardBlackout.sprite = new Sprite { name = "blacked out" };
			panel.CardTitleText = Label("Result" + (i + 1) + "Title", panel.transform);
			panel.CardEffectText = Label("Result" + (i + 1) + "Effect", panel.transform);
		}
		// maxPages is the last page index: five panels give 4, matching Program's page check,
		// which accepts 0 to maxPages.
		played.horizontalScrollSnap.maxPages = played.resultPanels.Length - 1;
		// One hidden panel is shared by both controllers, so either can show it.
		results.AllContractsPanel = played.AllContractsPanel = Make("AllContracts", results.transform, false);
		Label("AllContractsText", results.AllContractsPanel.transform, "Every player took a contract");
		results.nextGameButton = Press("FinishRound", results.transform, results.FinishRoundButtonPressed, "Finish Round");
		// The results screen and the played cards share this one button.
		results.endGameButton = played.endGameButton = Press("EndGame", results.transform, results.EndGameButtonPressed, "End Game");
		results.EndGameModal = Make("EndGameModal", results.transform, false);
		Label("EndGameModalTitle", results.EndGameModal.transform, "End the game?");
		Press("EndGameConfirm", results.EndGameModal.transform, results.ModalConfirmPressed, "Confirm");
		Press("EndGameCancel", results.EndGameModal.transform, results.ModalCancelPressed, "Cancel");

		SREndGameViewController end = nav.endGameViewController = Add<SREndGameViewController>("EndGameScreen", canvas, false);
		Label("EndGameText", end.transform, "The game is over");
		Press("MainMenu", end.transform, end.MainMenuPressed, "Main Menu");
		// Set last, so Program's Start stops waiting only once every screen is wired.
		Navigation = nav;
	}

	/// <summary>
	/// The AR camera and one image target for each crew card, named by the card's tag.
	/// </summary>
	static GameObject BuildARManager() {
		// The AR camera and all image targets are children of the manager, so the returned prefab
		// is the manager's object; the target count follows SRCardStore's crew list at build time.
		ARManager manager = new GameObject("ARManager(Clone)").AddComponent<ARManager>();
		GameObject camera = new GameObject("ARCamera");
		camera.AddComponent<VuforiaBehaviour>();
		camera.transform.parent = manager.transform;
		foreach (SRCardCrewMember crew in SRCardStore.Instance.SRCardCrewMembers) {
			GameObject target = new GameObject("ImageTarget " + crew.Tag);
			target.transform.parent = manager.transform;
			// TrackableName carries the card's Tag, the same word Program's scan command is given.
			target.AddComponent<TrackableBehaviour>().TrackableName = crew.Tag;
			target.AddComponent<SRTrackableEventHandler>();
		}
		return manager.gameObject;
	}
}
