/*
 * Records one player's move in a round: either a crew card played against target players, or
 * taking a contract instead of playing a card.
 */
using UnityEngine;
using System.Collections.Generic;

public class SRAccountTurn {
	[SerializeField]
	private Account player;
	[SerializeField]
	private SRCardCrewMember crewMemberCard;
	[SerializeField]
	private bool claimedContract;
	[SerializeField]
	private List<Account> targetedPlayers;

	public SRAccountTurn(Account Player, SRCardCrewMember CrewMemberCard, List<Account> TargetPlayers) {
		this.player = Player;
		this.crewMemberCard = CrewMemberCard;
		this.targetedPlayers = TargetPlayers;
		// A null card is what marks the turn as taking a contract; there is no separate argument
		// for that choice.
		this.claimedContract = this.crewMemberCard == null;
	}

	public Account Player {
		get { return this.player; }
	}
	public SRCardCrewMember CrewMemberCard {
		get { return this.crewMemberCard; }
	}
	public bool ClaimedContract {
		get { return this.claimedContract; }
	}
	public List<Account> TargetedPlayers {
		get { return this.targetedPlayers; }
	}

	public override string ToString()
	{
		string targets = "Targets = ";
		// Target names are gathered before the branch even for a contract turn, so TargetedPlayers
		// must be non-null in both cases or this throws.
		foreach (Account p in this.TargetedPlayers) {
			targets += p.PlayerName + " ";
		}

		if (this.CrewMemberCard != null) {
			// Each name is followed by a space, so two targets A and B give "Targets = A B ".
			return string.Format ("[SRAccountTurn: Player={0}, CrewMemberCard={1}, TargetedPlayers={2}]", this.Player.PlayerName, this.CrewMemberCard.Title, targets);
		} else {
			return string.Format ("[SRAccountTurn: Player={0}, Took Contract]", this.Player.PlayerName);
		}
	}

}
