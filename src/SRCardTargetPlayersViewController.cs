/*
 * Reads a scanned card tag from the navigation arguments and, on appearance, looks that card up in
 * the card store and logs its crew fields. Back returns to the scan screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class SRCardTargetPlayersViewController : UIViewController {

	public static readonly string ARGS_KEY_SCANNED_CARD = "ARGS_KEY_SCANNED_CARD";
	public Text ChooseOpponentsLabel;
	public SRSelectHouseController houseController;

	/// <summary>
	/// Gives the argument's string form. It returns null when there are no arguments, when the key
	/// is absent or when its value is null.
	/// </summary>
	public string ScannedCardTag {
		get {
			if (arguments != null) {
				object value;
				arguments.TryGetValue (ARGS_KEY_SCANNED_CARD, out value);
				return value != null ? value.ToString () : null;
			}
			return null;
		}
	}

	public override void ViewWillAppear () {
		base.ViewWillAppear ();
	}

	public override void ViewDidAppear () {
		base.ViewDidAppear ();
		Debug.Log ("TargetPlayersView.ViewDidAppear() Scanned Card : " + ScannedCardTag);
		DisplayTargets ();
	}

	public override void ViewWillDisappear () {
		base.ViewWillDisappear ();
	}

	public override void ViewDidDisappear () {
		base.ViewDidDisappear ();
	}

	public override void OnBackPressed () {
		base.OnBackPressed ();
		navigationController.PresentViewController (navigationController.cardScanViewController, UITransitionType.NONE);
	}

	/// <summary>
	/// Logs the crew card's fields, or a not-found line when the store has no crew member for the
	/// tag.
	/// </summary>
	private void DisplayTargets () {
		SRCardCrewMember crew = SRCardStore.Instance.GetCardCrewMemberByTag (ScannedCardTag);
		if(crew != null) {
			Debug.Log("TargetPlayerView.DisplayTargets() " + crew.Title);
			Debug.Log("TargetPlayerView.DisplayTargets() " + crew.Details);
			Debug.Log("TargetPlayerView.DisplayTargets() " + crew.GetType());
			Debug.Log("TargetPlayerView.DisplayTargets() " + crew.JobType);
			Debug.Log("TargetPlayerView.DisplayTargets() " + crew.Target);
		} else {
			Debug.Log("TargetPlayerView.DisplayTargets() no crew member for " + ScannedCardTag);
		}
	
	}
}
