/*
 * Holds one player's name, house and claimed contracts; ToString shows the house through
 * HouseTypeNames, so an unlisted house prints as Allard.
 */
using UnityEngine;
using System.Collections.Generic;

public class Account {
	public List<SRCardContract> ClaimedContracts;
	public HouseType AccountHouseType;
	public string PlayerName;

	public Account() {
		this.ClaimedContracts = new List<SRCardContract>();
	}

	public override string ToString() {
		return string.Format ("[Account: PlayerName={0}] HouseType={1}", PlayerName, HouseTypeNames.FriendlyName(AccountHouseType));
	}
}
