/*
 * Settings screen: when shown, its toggles take the saved sound flags and the game's show-rules
 * flag, and back returns to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;



public class SettingsViewController: UIViewController {
	public AudioManager audioManager;

	public Toggle sfxToggle;
	public Toggle bgmToggle;
	public Toggle showRulesToggle;

	public override void ViewWillAppear() {
		base.ViewWillAppear ();
	}
	public override void ViewDidAppear() {
		base.ViewDidAppear ();

		// Toggle states
		this.sfxToggle.isOn = this.audioManager.IsSFXEnabled;
		// Values are read fresh on every appearance, so changes made elsewhere are shown.
		this.bgmToggle.isOn = this.audioManager.IsBGMEnabled;
		this.showRulesToggle.isOn = SRGameManager.CurrentGame.ShowRules;
	}
	public override void ViewWillDisappear() {
		base.ViewWillDisappear ();
	}
	public override void ViewDidDisappear() {
		base.ViewDidDisappear ();
	}

	public override void OnBackPressed() {
		base.OnBackPressed ();
		// Back always goes to the main menu, whichever screen opened settings.
		navigationController.PresentViewController(navigationController.mainMenuViewController);
	}

	// Settings Actions

	public void OnShowRulesToggle(bool isOn) {
		// The flag lives on the current game, so SetupNewGame may reset it.
		SRGameManager.CurrentGame.ShowRules = isOn;
	}
}
