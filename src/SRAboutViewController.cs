/// <summary>
/// About screen controller that hides its GameObject in Start and routes navigation through the
/// shared navigation controller with no transition: back goes to the main menu, and finishing the
/// about flow goes to the recruit screen.
/// </summary>
public class SRAboutViewController : UIViewController
{
    void Start()
    {
        this.gameObject.SetActive(false);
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
        // Runs the base back handling first, then presents the main menu.
        this.navigationController.PresentViewController(this.navigationController.mainMenuViewController, UITransitionType.NONE, null);

    }
    public void OnAboutComplete()
    {
        // Unlike back, this skips the base handling and goes to recruiting.
        this.navigationController.PresentViewController(this.navigationController.recruitViewController, UITransitionType.NONE, null); 
    }
}
