/*
 * Main menu screen: each button handler asks the shared navigation controller to present another
 * screen, and New Story first sets up a new game.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainMenuViewController: UIViewController {

	void Start() {
		// Reading SRCardStore.Instance here parses the card data on the menu's first Start, unless
		// something loaded it earlier.
		List<SRCardContract> srCardContracts = SRCardStore.Instance.SRCardContracts;
		int c = srCardContracts.Count;
	}

	public override void ViewWillAppear() {
		base.ViewWillAppear ();
	}
	public override void ViewDidAppear() {
		base.ViewDidAppear ();
	}
	public override void ViewWillDisappear() {
		base.ViewWillDisappear ();
	}
	public override void ViewDidDisappear() {
		base.ViewDidDisappear ();
	}
		
	public void NewStoryPressed() {
		// SetupNewGame runs before the setup screen is presented, so that screen's ViewWillAppear
		// already sees the new game.
		SRGameManager.CurrentGame.SetupNewGame ();
		// navigationController is set by UINavigationController when this screen is presented and
		// cleared when another replaces it.
		navigationController.PresentViewController (navigationController.setupViewController);
	}

	public void SettingsPressed() {
		navigationController.PresentViewController (navigationController.settingsViewController);
	}

	public void AboutPressed() {
		navigationController.PresentViewController (navigationController.aboutViewController);
	}

	public void CardScanInPressed() {
		navigationController.PresentViewController (navigationController.cardScanViewController);
	}
}
