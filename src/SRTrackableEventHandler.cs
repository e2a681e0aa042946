/*
 * Links a Vuforia image target to ARManager. On Start it registers with the TrackableBehaviour on
 * the same object, then turns each tracking change into a found or lost call carrying the target's
 * name. ARManager assigns the back-reference in its own Start; until then events are dropped.
 */
using UnityEngine;
using Vuforia;

/// <summary>
/// A custom handler that implements the ITrackableEventHandler interface.
/// </summary>
public class SRTrackableEventHandler : MonoBehaviour, ITrackableEventHandler 
{
	#region PRIVATE_MEMBER_VARIABLES
	TrackableBehaviour mTrackableBehaviour;
	#endregion // PRIVATE_MEMBER_VARIABLES

	#region Properties

	public ARManager ARManager { get; set; }

	#endregion

	#region UNTIY_MONOBEHAVIOUR_METHODS
	void Start()
	{
		mTrackableBehaviour = GetComponent<TrackableBehaviour>();
		// Without a TrackableBehaviour on this object nothing registers, so no state changes ever
		// arrive.
		if (mTrackableBehaviour)
		{
			mTrackableBehaviour.RegisterTrackableEventHandler(this);
		}
	}
	#endregion // UNTIY_MONOBEHAVIOUR_METHODS

	#region PUBLIC_METHODS
	/// <summary>
	/// Implementation of the ITrackableEventHandler function called when the
	/// tracking state changes.
	/// </summary>
	public void OnTrackableStateChanged(
		TrackableBehaviour.Status previousStatus,
		TrackableBehaviour.Status newStatus)
	{
		// Detected, tracked and extended-tracked all count as found; every other status reports
		// lost, so a lost call can come for a card never found.
		if (newStatus == TrackableBehaviour.Status.DETECTED ||
			newStatus == TrackableBehaviour.Status.TRACKED ||
			newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
		{
			OnTrackingFound();
		}
		else
		{
			OnTrackingLost();
		}
	}
	#endregion // PUBLIC_METHODS


	#region PRIVATE_METHODS
	private void OnTrackingFound()
	{
		Debug.Log ("SRTrackable " + mTrackableBehaviour.TrackableName + " found");

		// ARManager drops the event again unless it is scanning and a delegate is set.
		if (this.ARManager != null) {
			this.ARManager.OnCardFound (mTrackableBehaviour.TrackableName);
		}
	}


	private void OnTrackingLost()
	{
		if (this.ARManager != null) {
			this.ARManager.OnCardLost (mTrackableBehaviour.TrackableName);
		}
	}
	#endregion // PRIVATE_METHODS
}
