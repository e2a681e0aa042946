/*
 * Shows the game rules during setup. Back returns to the main menu. Finishing the rules clears the
 * current game's ShowRules flag and moves to the recruit screen.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SRRulesViewController : UIViewController
{
    public Text TitleLabel;

    // Use this for initialization
    void Start()
    {
        gameObject.SetActive(false);
    }

    public override void ViewWillAppear()
    {
        base.ViewWillAppear();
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

    public void OnRulesComplete()
    {
        // Cleared so that a later StartGame call in the setup screen skips this screen and goes
        // straight to recruit.
        SRGameManager.CurrentGame.ShowRules = false;
        navigationController.PresentViewController(navigationController.recruitViewController, UITransitionType.NONE);
    }
}
