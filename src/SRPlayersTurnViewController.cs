/*
 * Shows whose turn it is and offers a crew ability, a contract claim or a return to the main menu.
 * One modal serves both the exit confirmation and the contract instruction: SetModalToMenu and
 * SetModalToContracts set its title, its confirm label and whether cancel shows.
 * ConfirmReturnToMainMenuPressed tells the two modes apart by the title text. A claim advances the
 * turn, refreshing this screen for the next player or going to round results when none is left.
 */
using UnityEngine;
using UnityEngine.UI;

public class SRPlayersTurnViewController : UIViewController {
	public Text TitleLabel;
	public Text HouseLabel;
	public Image HouseAvatar;

	public GameObject ModalPopup;

	public Button CancelButton;
	public Button ConfirmButton;
	public Text ModalTitleLabel;

	static string modalAreYouSureString = "Are You Sure you want to return to the main menu?";
	static string modalSelectContractString = "Draw two contracts and then discard one";
	static string confirmButtonMenuString = "Confirm";
	static string confirmButtonContractString = "OK";

	public override void ViewWillAppear() {
		base.ViewWillAppear();
		InitializeView();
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
		// Back opens the exit modal only when the modal is not already showing.
		if(ModalPopup != null && !ModalPopup.activeSelf) {
			ShowModal();
		}
	}

	/// <summary>
	/// With no current player, the labels keep their earlier text.
	/// </summary>
	private void InitializeView() {
		Account currentPlayer = SRGameManager.CurrentGame.CurrentPlayer;
		if(currentPlayer != null) {
			TitleLabel.text = currentPlayer.PlayerName + "'s turn";
			HouseLabel.text = HouseTypeNames.FriendlyName(currentPlayer.AccountHouseType);
		}
	}

	private void HideModal() {
		if(ModalPopup != null) {
			ModalPopup.SetActive(false);	
		}
	}

	private void ShowModal() {
		if(ModalPopup != null) {
			ModalPopup.SetActive(true);
			SetModalToMenu();
		}
	}

	public void TakeAContractPressed() {
		if(ModalPopup != null) {
			ModalPopup.SetActive(true);
			SetModalToContracts();
		}
	}

	public void SetModalToContracts() {
		ModalTitleLabel.text = modalSelectContractString;
		ConfirmButton.gameObject.GetComponentInChildren<Text>().text = confirmButtonContractString;
		CancelButton.gameObject.SetActive(false);
	}

	public void SetModalToMenu() {
		ModalTitleLabel.text = modalAreYouSureString;
		ConfirmButton.gameObject.GetComponentInChildren<Text>().text = confirmButtonMenuString;
		CancelButton.gameObject.SetActive(true);
	}

	public void UseCrewAbilityPressed() {
		navigationController.PresentViewController(navigationController.cardScanViewController, UITransitionType.NONE);
	}

	public void ConfirmReturnToMainMenuPressed() {
		// The modal's mode is read back from its title, so the title strings must stay distinct.
		bool claimingAContract = ModalTitleLabel.text == modalSelectContractString;

		if(claimingAContract) {
			SRGameManager.CurrentGame.ClaimContract(null);

			Account nextPlayer = SRGameManager.CurrentGame.NextPlayerForRound();
			if(nextPlayer != null) {
				// No navigation happens here; the same screen is refreshed to show the next
				// player.
				InitializeView();
			} else {
				navigationController.PresentViewController(navigationController.roundResultsViewController, UITransitionType.NONE);
			}


		} else {
			navigationController.PresentViewController(navigationController.mainMenuViewController, UITransitionType.NONE);
		}
		HideModal();
	}

	public void CancelReturnToMainMenuPressed() {
		HideModal();
	}
}
