/*
 * Read-only contract card filled from the card data JSON: a tag that SRCardStore matches for
 * lookup, its text, a cost and its Requirement.
 */
using System;
using UnityEngine;

[Serializable]
public class SRCardContract
{
	[SerializeField]
	private string tag;
	[SerializeField]
	private string details;
	[SerializeField]
	private int cost;
	[SerializeField]
	private Requirement requirement;


	public string Tag {
		get { return this.tag; }
	}
	public string Details {
		get { return this.details; }
	}
	public int Cost {
		get { return this.cost; }
	}
	public Requirement Requirement {
		get { return this.requirement; }
	}

}
