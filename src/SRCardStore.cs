/*
 * Loads every contract and crew card once from a single JSON resource into a shared instance, then
 * finds cards by tag.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


[Serializable]
public class SRCardStore {
	[SerializeField]
	public List<SRCardContract> SRCardContracts;
	[SerializeField]
	public List<SRCardCrewMember> SRCardCrewMembers;


	[NonSerialized]
	private static SRCardStore _instance;
	public static SRCardStore Instance {
		get {
			// Loading happens on first access only; if the resource is absent, textAsset is null
			// and reading its text throws.
			if (_instance == null) {
				TextAsset textAsset = (TextAsset)Resources.Load("SubRosaData/SR_CardData");
				_instance = JsonUtility.FromJson<SRCardStore> (textAsset.text);
			}
			return _instance;
		}
	}

	public SRCardContract GetCardContractByTag(string tag) {
		// Find returns the first card whose tag is exactly equal, or null when none matches.
		return SRCardContracts.Find (obj => obj.Tag == tag);
	}

	public SRCardCrewMember GetCardCrewMemberByTag(string tag) {
		return SRCardCrewMembers.Find (obj => obj.Tag == tag);
	}
}
