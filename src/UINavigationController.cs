/*
 * Keeps one current screen and switches between them. PresentViewController calls the lifecycle
 * hooks in a fixed order and gives the new screen a back-reference and an argument bundle. The
 * Escape key, which Unity also reports for Android back, goes to the current screen once per
 * press.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UINavigationController : MonoBehaviour {
	public Action AfterPresentViewControllerDelegate;

	public UIViewController currentController;
	public UIViewController initialViewController;
	public UITransitionType initialUITransitionType;

	// Scenes
	public SRCardScanViewController cardScanViewController;
	public MainMenuViewController mainMenuViewController;
	public SettingsViewController settingsViewController;
	public SRRulesViewController rulesViewController;
	public SRPlayersTurnViewController playersTurnViewController;
	public SRCardTargetPlayersViewController cardTargetPlayersViewController;
	public SRRoundResultsViewController roundResultsViewController;
	public SREndGameViewController endGameViewController;
	public SRSetupViewController setupViewController;
	public SRRecruitViewController recruitViewController;
	public SRAboutViewController aboutViewController;

	/// <summary>
	/// Set on key down and cleared only on key up, so one press sends one OnBackPressed.
	/// </summary>
	private bool isBackButtonPressed;

	void Start() {
		if (this.initialViewController != null) {
			// There is no previous screen here, so only the initial screen's WillAppear and
			// DidAppear run.
			PresentViewController (this.initialViewController, this.initialUITransitionType);
		}
	}
	
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (!this.isBackButtonPressed) {
				this.isBackButtonPressed = true;
				// currentController must be set; pressing back before any screen has been
				// presented throws.
				this.currentController.OnBackPressed ();
			}
		} else if (Input.GetKeyUp (KeyCode.Escape)) {
			this.isBackButtonPressed = false;
		}
	}

	/// <summary>
	/// Order: old WillDisappear, new WillAppear, swap, old DidDisappear, new DidAppear, then the
	/// delegate, so both screens briefly overlap in the will-phase.
	/// </summary>
	public void PresentViewController(UIViewController newController, UITransitionType transitionType = UITransitionType.NONE, Dictionary<string, object> bundle = null) {
		if (newController == null) {
			throw new Exception ("UINavigationController.PresentViewController() cannot present a null newController");
		}

		if (this.currentController != null) {
			this.currentController.ViewWillDisappear ();
		}

		newController.navigationController = this;
		// bundle defaults to null, so screens must cope with having no arguments.
		newController.arguments = bundle;

		newController.ViewWillAppear ();

		UIViewController oldController = this.currentController;
		this.currentController = newController;

		if (oldController != null) {
			oldController.ViewDidDisappear ();
			// From here the old screen's navigationController is null until it is presented again.
			oldController.navigationController = null;
		}

		this.currentController.ViewDidAppear ();
		if (AfterPresentViewControllerDelegate != null) {
			// Runs after every presentation, the initial one from Start included.
			AfterPresentViewControllerDelegate ();
		}
	}
}
