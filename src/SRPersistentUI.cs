/*
 * Sends the shared back button to the view controller the navigation controller is showing, and
 * hides the button while the main menu is current.
 */
using UnityEngine;
using UnityEngine.UI;

public class SRPersistentUI : MonoBehaviour
{
    public UINavigationController navigationController;

    public Button backButton;


    // Start is called before the first frame update
    void Start()
    {
        if (navigationController != null)
        {
            // Plain assignment replaces any delegate already set, and this hook runs after each
            // view controller is presented.
            navigationController.AfterPresentViewControllerDelegate = AfterPresentViewControllerDelegate;
        }
    }

    public void OnBackPressed()
    {
        if(navigationController != null && navigationController.currentController != null)
        {
            navigationController.currentController.OnBackPressed();
        }
    }

    /// <summary>
    /// Registered only when navigationController is non-null, so it can read currentController
    /// directly.
    /// </summary>
    void AfterPresentViewControllerDelegate()
    {
        if(navigationController.currentController is MainMenuViewController)
        {
            backButton.gameObject.SetActive(false);
        }
        else
        {
            backButton.gameObject.SetActive(true);
        }
    }
}
