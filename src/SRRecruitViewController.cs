/*
 * Recruit screen whose button returns to the players-turn screen.
 */
using UnityEngine;

public class SRRecruitViewController : UIViewController {

	public void OnRecruitedPressed() {
		this.navigationController.PresentViewController(navigationController.playersTurnViewController, UITransitionType.NONE);
 	}
}
