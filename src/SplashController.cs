using UnityEngine;

/// <summary>
/// Splash controller base class.
/// </summary>
public class SplashController : MonoBehaviour
{
	/// <summary>The present.</summary>
	/// <param name="action">Action.</param>
	public virtual void Present(System.Action action)
	{
		
	}
}
