/*
 * Runs the card-play part of a turn through three states: scanning with an AR component,
 * confirming the found card, and choosing targets before the card is played. Every state change
 * goes through SetViewState, which scales the card container, sets the title, shows or hides the
 * button groups and slides the target panel. Tween values live on two helper GameObjects that are
 * created in ViewWillAppear and destroyed in ViewWillDisappear. Each tween's OnUpdate copies the
 * helper's transform onto the real UI element, so the helpers must exist before any state is set.
 * FoundCardTag is set by the AR callback, and the confirm and targeting states look it up in the
 * card store.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class SRCardScanViewController : UIViewController {
	public RectTransform CardContainer;
	public Text TitleLabel;

	public ARManager ARManager;

	public GameObject IsConfirmScanButtonsContainer;
	public GameObject PossibleTargets;
	public GameObject IsTargetingButtonsContainer;

	private List<Account> TargetPlayers = new List<Account>();

	Vector3 targetingPanelRevealedPosition;
	Vector3 targetingPanelHiddenPosition;

	GameObject doTweenTargetPanel;
	GameObject doTweenCardContainer;

	/// <summary>
	/// The container is scaled to this while scanning, and it is left at this scale on disappear,
	/// so the next appearance starts from the size the scanning tween aims for.
	/// </summary>
	Vector3 cardContainerScaledDown = new Vector3(0.85f, 0.85f, 0.85f);

	/// <summary>
	/// Keeps the view inactive until presented. The panel's authored position becomes its revealed
	/// spot, and a spot 2048 units lower becomes its hidden spot; for example, an authored y of 100
	/// gives a hidden y of -1948.
	/// </summary>
	void Start() {
		gameObject.SetActive(false);
		Vector3 revealedPos = PossibleTargets.GetComponent<RectTransform>().localPosition;
		targetingPanelRevealedPosition = revealedPos;
		targetingPanelHiddenPosition = new Vector3(revealedPos.x, revealedPos.y - 2048, revealedPos.z);
	}

	enum ViewState {
		IS_SCANNING,
		IS_CONFIRMING_SCAN,
		IS_TARGETTING
	}

	ViewState CurrentViewState {
		get;
		set;
	}
	string FoundCardTag {
		get;
		set;
	}

	/// <summary>
	/// Clears any earlier card and makes new tween helpers. The panel helper starts hidden and the
	/// card helper starts at unit scale, so each later tween starts from a known value.
	/// </summary>
	public override void ViewWillAppear() {
		base.ViewWillAppear();
		FoundCardTag = null;
		doTweenTargetPanel = new GameObject();
		doTweenTargetPanel.transform.position = targetingPanelHiddenPosition;
		doTweenCardContainer = new GameObject();
		doTweenCardContainer.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// The panel is placed at its hidden spot before scanning starts, so the first hide tween goes
	/// from hidden to hidden and shows no slide.
	/// </summary>
	public override void ViewDidAppear() {
		base.ViewDidAppear();
		PossibleTargets.GetComponent<RectTransform>().localPosition = targetingPanelHiddenPosition;
		SetViewState(ViewState.IS_SCANNING);
	}

	/// <summary>
	/// The callbacks are cleared so a live AR component cannot report a card to this view after it
	/// has left. Tweens are killed before their helpers are destroyed, so no OnUpdate copies from a
	/// destroyed transform.
	/// </summary>
	public override void ViewWillDisappear() {
		base.ViewWillDisappear();
		if(ARManager != null) {
			ARManager.StopScanning();
			ARManager.OnCardFoundDelegate = null;
			ARManager.OnCardLostDelegate = null;
		}
		if(doTweenTargetPanel != null) {
			doTweenTargetPanel.transform.DOKill();
			Destroy(doTweenTargetPanel);
			doTweenTargetPanel = null;
		}
		if(doTweenCardContainer != null) {
			doTweenCardContainer.transform.DOKill();
			Destroy(doTweenCardContainer);
			doTweenCardContainer = null;
		}
		CardContainer.localScale = cardContainerScaledDown;
	}

	public override void ViewDidDisappear() {
		base.ViewDidDisappear();
	}

	/// <summary>
	/// Back while scanning leaves the screen: the AR component is destroyed, the card is reset, and
	/// the players-turn screen slides in. Back from confirming or targeting returns to scanning.
	/// </summary>
	public override void OnBackPressed() {
		base.OnBackPressed();
		if (CurrentViewState == ViewState.IS_SCANNING) {
			if(ARManager != null) {
				ARManager.StopScanning();
				Destroy(ARManager.gameObject);
			}
			CardContainer.GetComponent<SRCardScanContainer>().ResetCard();
			navigationController.PresentViewController(navigationController.playersTurnViewController, UITransitionType.SLIDEDOWN);
		} else if(CurrentViewState == ViewState.IS_CONFIRMING_SCAN) {
			SetViewState(ViewState.IS_SCANNING);
		} else if(CurrentViewState == ViewState.IS_TARGETTING) {
			SetViewState(ViewState.IS_SCANNING);
		}
	}

	public void ConfirmScanResultPressed() {
		SetViewState(ViewState.IS_TARGETTING);
	}

	public void ReScanPressed() {
		SetViewState(ViewState.IS_SCANNING);
	}

	/// <summary>
	/// Plays the card against the current TargetPlayers, advances the turn, then flips the card to
	/// its back. When that flip completes, the target panel slides out. After that, the
	/// players-turn screen is shown, or round results if NextPlayerForRound returned null. The flip
	/// handler then clears itself.
	/// </summary>
	public void ConfirmTargetsPressed() {
		SRCardCrewMember scannedCrewCard = SRCardStore.Instance.GetCardCrewMemberByTag(FoundCardTag);
		SRGameManager.CurrentGame.PlayCrewMember(scannedCrewCard, TargetPlayers);
		Account nextPlayer = SRGameManager.CurrentGame.NextPlayerForRound();
		SRCardScanContainer cardContainer = CardContainer.GetComponent<SRCardScanContainer>();
		cardContainer.OnCardFlipCompleteDelegate = (obj) => {
			DisableTargetSelectPanel(
				() => {
					if(nextPlayer != null) {
						navigationController.PresentViewController(navigationController.playersTurnViewController, UITransitionType.NONE);
					} else {
						navigationController.PresentViewController(navigationController.roundResultsViewController, UITransitionType.NONE);
					}
					cardContainer.OnCardFlipCompleteDelegate = null;
				}
				
			);
		};

		cardContainer.ShowCardBack();
	}

	/// <summary>
	/// Applies a state. The confirm state needs FoundCardTag set and the targeting state looks it
	/// up in the card store, so both rely on a card having been found.
	/// </summary>
	private void SetViewState(ViewState viewState) {
		// The earlier state is needed for the scanning shrink delay below.
		ViewState prevView = CurrentViewState;
		CurrentViewState = viewState;

		SRCardScanContainer cardScanContainer = CardContainer.GetComponent<SRCardScanContainer>();
		if (CurrentViewState == ViewState.IS_SCANNING) {
			// Drops any confirm-state flip handler, so the card-back flip below does not grow the
			// card again.
			cardScanContainer.OnCardFlipCompleteDelegate = null;

			// The shrink waits 1.5 s when coming back from targeting and starts at once otherwise.
			// Only after it ends does the card turn to its back and the AR component start.
			doTweenCardContainer.transform.DOScale(cardContainerScaledDown, 0.25f).SetEase(Ease.OutBack).SetDelay(prevView == ViewState.IS_TARGETTING ? 1.5f : 0f).OnUpdate(
				() => {
					CardContainer.localScale = doTweenCardContainer.transform.localScale;
				}
			).OnComplete(
				() => {
					cardScanContainer.ShowCardBack();
					base.StartCoroutine("StartupARManager");
				}
			);

			if(TitleLabel != null) {
				TitleLabel.text = "Scan A Card";
			}

			DisableTargetSelectPanel(null);
			
			IsConfirmScanButtonsContainer.SetActive(false);
			IsTargetingButtonsContainer.SetActive(false);
		}

		// Scanning stops here. The flip handler is set before ShowCardFace so the end of the face
		// flip is caught; the card then grows to full size and the confirm buttons appear.
		if(CurrentViewState == ViewState.IS_CONFIRMING_SCAN) {
			if(ARManager != null) {
				ARManager.StopScanning();
				Destroy(ARManager.gameObject);
			}
			cardScanContainer.OnCardFlipCompleteDelegate = (flipped) => {
				doTweenCardContainer.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).OnUpdate(
					() => {
						CardContainer.localScale = doTweenCardContainer.transform.localScale;
					}		
				).OnComplete(
					() => {
						IsConfirmScanButtonsContainer.SetActive(true);
						if(TitleLabel != null) {
							TitleLabel.text = "Play This Card?";
						}
					}	
				);
				
			};
			cardScanContainer.ShowCardFace(FoundCardTag);

			DisableTargetSelectPanel(null);
		}

		// The handler is cleared after ShowCardFace, so finishing this face flip does not rerun
		// the confirm-state grow.
		if(CurrentViewState == ViewState.IS_TARGETTING) {
			SRCardCrewMember scannedCard = SRCardStore.Instance.GetCardCrewMemberByTag(FoundCardTag);
			cardScanContainer.ShowCardFace(FoundCardTag);
			cardScanContainer.OnCardFlipCompleteDelegate = null;

			doTweenCardContainer.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.5f).SetEase(Ease.OutBack).OnUpdate(
				() => {
					CardContainer.localScale = doTweenCardContainer.transform.localScale;
				}
			).OnComplete(
				() => {
					
					if(TitleLabel != null) {
						// After the shrink to 0.8 scale, the title is set from the card's target
						// kind.
						if(scannedCard.Target == SRCardCrewMemberTarget.ALL) {
							TitleLabel.text = "Targets All Players";
						}
						if(scannedCard.Target == SRCardCrewMemberTarget.NONE) {
							TitleLabel.text = "No Target Required";
						}
						if(scannedCard.Target == SRCardCrewMemberTarget.ONE) {
							TitleLabel.text = "Targets One Player";
						}
						if(scannedCard.Target == SRCardCrewMemberTarget.TWO) {
							TitleLabel.text = "Targets Two Players";
						}

					}
				}
			);

			// Only ONE and TWO cards get the selectable panel. ALL and NONE cards proceed with an
			// empty target list.
			if(scannedCard.Target != SRCardCrewMemberTarget.NONE && scannedCard.Target != SRCardCrewMemberTarget.ALL) {
				SetupTargetSelectPanel(scannedCard);
			} else {
				this.TargetPlayers = new List<Account>();
			}

			CheckIfCanProceedFromTargeting();

			IsConfirmScanButtonsContainer.SetActive(false);
			if(ARManager != null) {
				ARManager.StopScanning();
				Destroy(ARManager.gameObject);
			}
		}
	}

	/// <summary>
	/// The proceed buttons are always shown for ALL and NONE cards. They are shown for ONE only
	/// when exactly 1 player is picked, and for TWO only when exactly 2 are picked.
	/// </summary>
	private void CheckIfCanProceedFromTargeting() {
		SRCardCrewMember scannedCard = SRCardStore.Instance.GetCardCrewMemberByTag(FoundCardTag);
		Debug.Log("ScanCardView.CheckIfCanProceedFromTargeting()" + scannedCard.Target);
		if(scannedCard.Target == SRCardCrewMemberTarget.ALL || scannedCard.Target == SRCardCrewMemberTarget.NONE) {
			IsTargetingButtonsContainer.SetActive(true);
		} else if(scannedCard.Target == SRCardCrewMemberTarget.ONE && this.TargetPlayers.Count == 1) {
			IsTargetingButtonsContainer.SetActive(true);
		} else if(scannedCard.Target == SRCardCrewMemberTarget.TWO && this.TargetPlayers.Count == 2) {
			IsTargetingButtonsContainer.SetActive(true);
		} else {
			IsTargetingButtonsContainer.SetActive(false);
		}

		SREffectTarget[] effectTargets = this.PossibleTargets.GetComponentsInChildren<SREffectTarget>();
		Debug.Log("ScanCardView.CheckIfCanProceedFromTargeting targets:" + effectTargets.Length);
		// Tiles are clickable only while the buttons are hidden. For example, on a TWO card, one
		// pick leaves the tiles clickable, and a second pick shows the buttons and makes every
		// tile unclickable.
		foreach(SREffectTarget eT in effectTargets) {
			eT.IsClickable = !IsTargetingButtonsContainer.activeSelf;
		}
	}

	/// <summary>
	/// Resets the selection, adds tiles up to the player count and fills at most five, one per
	/// player by index; extra tiles are hidden.
	/// </summary>
	private void SetupTargetSelectPanel(SRCardCrewMember crewCard) {
		this.TargetPlayers = new List<Account>();
		
		// Missing tiles are added before the fill loop, so every player's tile is set up.
		while(this.PossibleTargets.transform.childCount < SRGameManager.CurrentGame.players.Count) {
			GameObject panelPrefab = Resources.Load("Target_Panel") as GameObject;
			GameObject instance = Instantiate(panelPrefab);
			instance.transform.parent = this.PossibleTargets.transform;
		}

		int count = SRGameManager.CurrentGame.players.Count;
		GameObject childTile;
		for(int i = 0; i < 5; i++) {
			
			if(this.PossibleTargets.transform.childCount <= i) {
				
			} else {
				childTile = this.PossibleTargets.transform.GetChild(i).gameObject;
				// Tiles at an index past the player count are hidden; for example, with 3 players,
				// tiles 3 and 4 are turned off.
				childTile.SetActive(i < count);
				if(childTile.activeSelf) {
					SREffectTarget effectTarget = childTile.GetComponent<SREffectTarget>();
					// This method only runs for ONE and TWO cards, so active tiles here are
					// clickable and start unselected.
					effectTarget.IsClickable = crewCard.Target == SRCardCrewMemberTarget.ONE || crewCard.Target == SRCardCrewMemberTarget.TWO;
					effectTarget.IsSelected = crewCard.Target == SRCardCrewMemberTarget.ALL || crewCard.Target == SRCardCrewMemberTarget.NONE;
					// Tile clicks go to OnTargetSelectedEvent, which keeps TargetPlayers in step.
					effectTarget.SelectionListener = this.OnTargetSelectedEvent;
					effectTarget.PlayerNameText.text = SRGameManager.CurrentGame.players[i].PlayerName;
					// The house type is what later maps a clicked tile back to its player.
					effectTarget.PlayerHouseType = SRGameManager.CurrentGame.players[i].AccountHouseType;
				}
				
			}
		}

		this.PossibleTargets.SetActive(true);
		RectTransform rtf = this.PossibleTargets.GetComponent<RectTransform>();
		// Slides the panel up over 1 s. The helper moves in world position, and that value is
		// copied into the panel's local position.
		doTweenTargetPanel.transform.DOMove(targetingPanelRevealedPosition, 1f).SetEase(Ease.OutBack).OnUpdate(
			() => {
				rtf.localPosition = doTweenTargetPanel.transform.position;
			}
		);
	}

	/// <summary>
	/// Resets every tile to clickable and unselected and unhooks its listener. It then hides the
	/// proceed buttons and slides the panel down over 0.5 s. optionalAction runs when the slide
	/// ends; with null, no follow-up runs.
	/// </summary>
	private void DisableTargetSelectPanel(TweenCallback optionalAction = null) {
		SREffectTarget[] effectTargets = this.PossibleTargets.GetComponentsInChildren<SREffectTarget>();
		foreach(SREffectTarget eT in effectTargets) {
			eT.IsClickable = true;
			eT.IsSelected = false;
			eT.SelectionListener = null;
		}
		this.IsTargetingButtonsContainer.SetActive(false);
		RectTransform rtf = this.PossibleTargets.GetComponent<RectTransform>();
		doTweenTargetPanel.transform.DOMove(targetingPanelHiddenPosition, 0.5f).SetEase(Ease.InBack).OnUpdate(
			() => {
				rtf.localPosition = doTweenTargetPanel.transform.position;
			}
		).OnComplete(
			optionalAction
		);
	}

	/// <summary>
	/// Keeps the tag and moves to the confirm state at the end of the frame, through a coroutine,
	/// not inside the AR callback.
	/// </summary>
	private void OnCardFound(string cardName) {
		Debug.Log("CardScanViewController.OnCardFound() " + cardName);
		FoundCardTag = cardName;
		base.StartCoroutine("ProceedToConfirmScreen");
	}

	private void OnCardLost(string cardName) {

	}

	/// <summary>
	/// Finds the first player whose house matches the tile. A select adds that player once and a
	/// deselect removes them, then the proceed check runs again.
	/// </summary>
	private void OnTargetSelectedEvent(SREffectTarget target) {
		Account theAccount = SRGameManager.CurrentGame.players.Find((Account a) => a.AccountHouseType == target.PlayerHouseType);
		if(target.IsSelected) {
			if(!this.TargetPlayers.Contains(theAccount)) {
				this.TargetPlayers.Add(theAccount);	
			}
		} else {
			if(this.TargetPlayers.Contains(theAccount)) {
				this.TargetPlayers.Remove(theAccount);
			}
		}

		foreach(Account a in this.TargetPlayers) {
			Debug.Log("CardScanView.OnTargetSelectedEvent() targeting " + a.PlayerName);
		}
		CheckIfCanProceedFromTargeting();
	}

	/// <summary>
	/// Waits to the end of the frame, then makes a new AR component from resources. This replaces
	/// the ARManager reference, wires both callbacks to this view and starts scanning.
	/// </summary>
	IEnumerator StartupARManager() {
		Debug.Log("StartupArManager");
		yield return new WaitForEndOfFrame();
		Debug.Log("StartupArManager end of frame");
		GameObject prefab = Resources.Load("ARManager") as GameObject;
		GameObject instance = Instantiate(prefab);
		this.ARManager = instance.GetComponent<ARManager>();

		if(ARManager != null) {
			ARManager.OnCardFoundDelegate = OnCardFound;
			ARManager.OnCardLostDelegate = OnCardLost;
			ARManager.StartScanning();
		}
	}

	IEnumerator ProceedToConfirmScreen() {
		yield return new WaitForEndOfFrame();
		SetViewState(ViewState.IS_CONFIRMING_SCAN);
	}
}
