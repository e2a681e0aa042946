/*
 * Plays three splash screens in turn by nesting callbacks, then loads the SubRosa scene;
 * PresentSplash hides each splash before starting the next.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashRootController: MonoBehaviour
{
	public SplashController ZenneRix;
	public SplashController RENBEVOGames;
	public SplashController SolriDor;

	// Use this for initialization
	void Start()
	{
		this.PresentSplash(ZenneRix, delegate () {
			this.PresentSplash(RENBEVOGames, delegate () {
				this.PresentSplash(SolriDor, delegate () {
					SceneManager.LoadScene("SubRosa");
				});
			});
		});
	}
	
	public void PresentSplash(SplashController splash, System.Action action)
	{
		// The splash is activated before Present so its images are visible while the tweens run.
		splash.gameObject.SetActive(true);
		splash.Present(delegate () {
			splash.gameObject.SetActive(false);
			action();
		});
	}
}
