using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of every screen. The screen's GameObject shows in ViewWillAppear and hides in
/// ViewDidDisappear; nothing else shows or hides a presented screen.
/// </summary>
public class UIViewController : MonoBehaviour {
	public UINavigationController navigationController;
	public Dictionary<string, object> arguments;

	public virtual void ViewWillAppear() {
		gameObject.SetActive(true);
	}

	public virtual void ViewDidAppear() {
	}

	public virtual void ViewWillDisappear() {
	}

	public virtual void ViewDidDisappear() {
		gameObject.SetActive(false);
	}

	public virtual void OnBackPressed() {
	}
}
