/*
 * Read-only crew card filled from the card data JSON: a lookup tag, job, title, name, text, target
 * kind, initiative and result text.
 */
using System;
using UnityEngine;

[Serializable]
public class SRCardCrewMember
{
	[SerializeField]
	private string tag;
	[SerializeField]
	private string jobType;
	[SerializeField]
	private string title;
	[SerializeField]
	private string name;
	[SerializeField]
	private string details;
	[SerializeField]
	private string target;
	[SerializeField]
	private int initiative;
	[SerializeField]
	private string results;

	public string Tag {
		get { return this.tag; }
	}
	public string JobType {
		get { return this.jobType; }
	}
	public string Title {
		get { return this.title; }
	}
	public string Name {
		get { return this.name; }
	}
	public string Details {
		get { return this.details; }
	}
	public SRCardCrewMemberTarget Target {
		// Target is kept as a string and parsed on every read; Enum.Parse is case-sensitive here
		// and throws on null or on text matching no SRCardCrewMemberTarget name.
		get { return (SRCardCrewMemberTarget) Enum.Parse(typeof(SRCardCrewMemberTarget), target); }
	}
	public int Initiative {
		get { return this.initiative; }
	}
	public string Results {
		get { return this.results; }
	}
}
