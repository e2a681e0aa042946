/*
 * Shows the round's played cards in a horizontal snap scroller and offers the next round or the
 * end of the game. The two buttons are shown only when the current page equals maxPages or when
 * maxPages is -1. Finishing a round scrolls back to the first screen, waits 1 s, ends the round
 * and opens the recruit screen. IsAnimatingOut blocks repeat presses until the view appears again.
 * Ending the game goes through a confirmation modal to the end-game screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class SRRoundResultsViewController : UIViewController {

	
	public GameObject EndGameModal;

	public Text DescriptionLabel;

	public Button nextGameButton;
	public Button endGameButton;

	public SRPlayedCardsController PlayedCardsController;
	public GameObject AllContractsPanel;
	public UnityEngine.UI.Extensions.HorizontalScrollSnap ScrollSnapper;

	/// <summary>
	/// Set on the first finish press and reset only in ViewDidAppear, so extra presses during the
	/// coroutine do nothing.
	/// </summary>
	bool IsAnimatingOut;

	Vector3 startingPosition;

	public override void ViewWillAppear() {
		base.ViewWillAppear();
		if(EndGameModal != null) {
			EndGameModal.SetActive(false);
		}
	}

	public override void ViewDidAppear() {
		base.ViewDidAppear();
		this.IsAnimatingOut = false;
		this.PlayedCardsController.FillResultContainers(SRGameManager.CurrentGame.GetRoundTurns());

		var maxPages = ScrollSnapper.maxPages;
		var currentPage = ScrollSnapper.CurrentPage;
		// For example, with maxPages 3, a current page of 3 shows the buttons, a current page of 1
		// hides them, and a maxPages of -1 shows them whatever the page.
		var showButtons = currentPage == maxPages || maxPages == -1;
		Debug.Log("maxPages: " + maxPages);
		Debug.Log("currentPage: " + currentPage);
		Debug.Log("showButtons: " + showButtons);
		nextGameButton.gameObject.SetActive(showButtons);
		endGameButton.gameObject.SetActive(showButtons);
	}

	public override void ViewWillDisappear() {
		base.ViewWillDisappear();
	}

	public override void ViewDidDisappear() {
		base.ViewDidDisappear();
	}

	public override void OnBackPressed() {
		base.OnBackPressed();
		if(EndGameModal != null) {
			EndGameModal.SetActive(false);
		}
	}

	/// <summary>
	/// Reapplies the same button rule as ViewDidAppear whenever the scroller's page changes.
	/// </summary>
	public void ResultSelectionChanged() {
		var maxPages = ScrollSnapper.maxPages;
		var currentPage = ScrollSnapper.CurrentPage;
		var showButtons = currentPage == maxPages || maxPages == -1;
		nextGameButton.gameObject.SetActive(showButtons);
		endGameButton.gameObject.SetActive(showButtons);
	}

	public void FinishRoundButtonPressed() {
		if(!this.IsAnimatingOut) {
			this.IsAnimatingOut = true;
			StartCoroutine("FinishRoundCoroutine");
		}
	}

	public void EndGameButtonPressed() {
		if(EndGameModal != null) {
			EndGameModal.SetActive(true);
		}
	}

	public void ModalCancelPressed() {
		if(EndGameModal != null) {
			EndGameModal.SetActive(false);
		}
	}

	public void ModalConfirmPressed() {
		if(EndGameModal != null) {
			EndGameModal.SetActive(false);
		}
		navigationController.PresentViewController(navigationController.endGameViewController, UITransitionType.NONE);
	}

	/// <summary>
	/// The round is ended only after the scroll back and the 1 s wait, just before the recruit
	/// screen is shown.
	/// </summary>
	IEnumerator FinishRoundCoroutine() {
		PlayedCardsController.horizontalScrollSnap.GoToScreen(0);
		yield return new WaitForSeconds(1f);
		SRGameManager.CurrentGame.EndRound();
		this.navigationController.PresentViewController(navigationController.recruitViewController, UITransitionType.NONE);
	}
}
