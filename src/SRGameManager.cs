using System.Collections.Generic;

/// <summary>
/// The game in play: its players in turn order and the turns of the current round.
/// </summary>
public class SRGameManager {
	private static SRGameManager _currentGame;

	public static SRGameManager CurrentGame {
		get {
			if (_currentGame == null) {
				_currentGame = new SRGameManager();
			}
			return _currentGame;
		}
	}

	public List<Account> players = new List<Account>();
	private List<SRAccountTurn> roundTurns = new List<SRAccountTurn>();

	public bool ShowRules { get; set; } = true;

	/// <summary>
	/// Whose turn it is; null while no game has started.
	/// </summary>
	public Account CurrentPlayer { get; private set; }

	public void SetupNewGame() {
		players = new List<Account>();
		roundTurns = new List<SRAccountTurn>();
		CurrentPlayer = null;
	}

	public void AddNewPlayer(string name, HouseType house) {
		players.Add(new Account { PlayerName = name, AccountHouseType = house });
	}

	public void StartGame() {
		EndRound();
	}

	/// <summary>
	/// Nothing is recorded while no player has the turn.
	/// </summary>
	public void PlayCrewMember(SRCardCrewMember card, List<Account> targets) {
		if (CurrentPlayer != null) {
			roundTurns.Add(new SRAccountTurn(CurrentPlayer, card, targets));
		}
	}

	/// <summary>
	/// A null contract is drawn from the table and only the turn is recorded.
	/// </summary>
	public void ClaimContract(SRCardContract contract) {
		if (CurrentPlayer != null) {
			roundTurns.Add(new SRAccountTurn(CurrentPlayer, null, new List<Account>()));
			if (contract != null) {
				CurrentPlayer.ClaimedContracts.Add(contract);
			}
		}
	}

	/// <summary>
	/// The next player in turn order without a turn this round becomes current; null once every
	/// player has had one.
	/// </summary>
	public Account NextPlayerForRound() {
		Account next = players.Find(p => !roundTurns.Exists(t => t.Player == p));
		if (next != null) {
			CurrentPlayer = next;
		}
		return next;
	}

	public List<SRAccountTurn> GetRoundTurns() {
		return new List<SRAccountTurn>(roundTurns);
	}

	/// <summary>
	/// The next round starts again with the first player.
	/// </summary>
	public void EndRound() {
		roundTurns = new List<SRAccountTurn>();
		CurrentPlayer = players.Count > 0 ? players[0] : null;
	}
}
