/*
 * End-of-game screen whose only actions, back and the main-menu button, both go to the main menu;
 * its lifecycle overrides only call the base.
 */
using UnityEngine;

public class SREndGameViewController : UIViewController
{

	public override void ViewWillAppear() {
		base.ViewWillAppear();
	}

	public override void ViewDidAppear() {
		base.ViewDidAppear();
	}

	public override void ViewWillDisappear() {
		base.ViewWillDisappear();
	}

	public override void ViewDidDisappear() {
		base.ViewDidDisappear();
	}

	public override void OnBackPressed() {
		base.OnBackPressed();
		this.navigationController.PresentViewController(navigationController.mainMenuViewController, UITransitionType.NONE);
	}

	public void MainMenuPressed() {
		navigationController.PresentViewController(navigationController.mainMenuViewController, UITransitionType.NONE);
	}
}
