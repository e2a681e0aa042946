/*
 * Read-only per-job counts (courtier, spy, pilot, knight, alchemist) attached to a contract;
 * Unity's serializer, JsonUtility included, fills the private fields through SerializeField.
 */
using System;
using UnityEngine;

[Serializable]
public class Requirement
{
	[SerializeField]
	private int courtier;
	[SerializeField]
	private int spy;
	[SerializeField]
	private int pilot;
	[SerializeField]
	private int knight;
	[SerializeField]
	private int alchemist;

	public int Courtier {
		get { return this.courtier; }
	}
	public int Spy {
		get { return this.spy; }
	}
	public int Pilot {
		get { return this.pilot; }
	}
	public int Knight {
		get { return this.knight; }
	}
	public int Alchemist {
		get { return this.alchemist; }
	}
}
