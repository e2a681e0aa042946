/*
 * Collects one player per house for a new game. Each name and house reported by the create screen
 * adds a player to the current game and removes that house from the dropdown. When every house is
 * taken, or a start is requested early, the game starts. The view then moves to rules if ShowRules
 * is set, otherwise to recruit.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SRSetupViewController : UIViewController
{
    public SRPlayerCreateScreen playerCreateScreen;

    List<HouseType> HouseTypes = new List<HouseType>();

    // Use this for initialization
    void Start()
    {
        gameObject.SetActive(false);
    }

    public override void ViewWillAppear()
    {
        base.ViewWillAppear();

        // Rebuilt on each appearance, so all five houses can be chosen again when setup is
        // re-entered.
        HouseTypes = new List<HouseType>()
        {
            HouseType.MILED,
            HouseType.VIEJO,
            HouseType.INARI,
            HouseType.KWAKU,
            HouseType.ALLARD,
        };

        playerCreateScreen.OnPlayerSelectionComplete = OnCharacterEntered;
        playerCreateScreen.OnStartGameRequested = OnStartGameRequested;

        playerCreateScreen.SetupDropdown(HouseTypes.ToArray());
    }

    public override void ViewDidAppear()
    {
        base.ViewDidAppear();
    }

    public override void ViewWillDisappear()
    {
        base.ViewWillDisappear();
    }

    public override void ViewDidDisappear()
    {
        base.ViewDidDisappear();
    }

    public override void OnBackPressed()
    {
        base.OnBackPressed();
        navigationController.PresentViewController(navigationController.mainMenuViewController, UITransitionType.NONE);
    }

    void OnCharacterEntered(string playerName, HouseType houseType)
    {
        SRGameManager.CurrentGame.AddNewPlayer(playerName, houseType);

        HouseTypes.Remove(houseType);

        // After MILED is picked, four houses remain and the dropdown is refilled. After the fifth
        // pick the list is empty and the game starts without a request.
        if (HouseTypes.Count > 0)
        {
            playerCreateScreen.SetupDropdown(HouseTypes.ToArray());
        }
        else
        {
            StartGame();
        }
    }

    void OnStartGameRequested()
    {
        StartGame();
    }

    void StartGame()
    {
        SRGameManager.CurrentGame.StartGame();

        if (SRGameManager.CurrentGame.ShowRules)
        {
            navigationController.PresentViewController(navigationController.rulesViewController, UITransitionType.NONE);
        }
        else
        {
            navigationController.PresentViewController(navigationController.recruitViewController, UITransitionType.NONE);
        }
    }
}
