using UnityEngine;
using Vuforia;
using System;

/// <summary>
/// Passes Vuforia card events on to game logic, but only while IsScanning is true.
/// </summary>
public class ARManager : MonoBehaviour {
	public VuforiaBehaviour vuforiaBehaviour;

	#region Properties

	public Action<string> OnCardFoundDelegate { get; set; }
	public Action<string> OnCardLostDelegate { get; set; }

	public bool IsScanning { get; set; }

	#endregion

	void Awake() {
		// Start Vuforia even though the Vuforia Behavior isn't enabled. This should
		// prevent the symptoms/issue we're seeing where scanning stops working if the scene
		// is left idle for an extended period.
		VuforiaRuntime.Instance.InitVuforia();

		// Make sure we're not scanning from the get go!
		this.StopScanning();
	}

	void Start() {
		Debug.Log ("ARManager.Start()");

		// Assign SRTrackableEventHandler references
		SRTrackableEventHandler[] eventHandlers = GetComponentsInChildren<SRTrackableEventHandler> ();
		if (eventHandlers != null) {
			foreach (SRTrackableEventHandler handler in eventHandlers) {
				handler.ARManager = this;
			}
		}
	}

	public void StartScanning() {
		this.EnsureVuforiaBehaviorExists ();

		if (vuforiaBehaviour != null) {
			this.vuforiaBehaviour.enabled = true;
			// IsScanning only becomes true once a VuforiaBehaviour exists, so scanning silently
			// stays off if none can be found or made.
			this.IsScanning = true;
		}

		Debug.Log ("ARManager.StartScanning() " + this.IsScanning);
	}

	public void StopScanning() {
		this.EnsureVuforiaBehaviorExists ();

		if (vuforiaBehaviour != null) {
			this.vuforiaBehaviour.enabled = false;
		}

		// Cleared even when no behaviour was found, so card events stop passing on in every case.
		this.IsScanning = false;

		Debug.Log ("ARManager.StopScanning() " + this.IsScanning);
	}

	/// <summary>
	/// Uses a child VuforiaBehaviour first, else instantiates the "ARCamera" resource; if that
	/// fails the field stays null.
	/// </summary>
	private void EnsureVuforiaBehaviorExists() {
		if (vuforiaBehaviour == null) {
			vuforiaBehaviour = GetComponentInChildren<VuforiaBehaviour>();
			if (vuforiaBehaviour == null) {
				GameObject go = Instantiate(Resources.Load("ARCamera", typeof(GameObject))) as GameObject;
				if (go != null) {
					vuforiaBehaviour = go.GetComponent<VuforiaBehaviour>();
				}
			}
		}
	}

	/// <summary>
	/// Events that arrive while not scanning are dropped, not queued.
	/// </summary>
	public void OnCardFound(string name) {
		if ((this.OnCardFoundDelegate != null) && this.IsScanning) {
			this.OnCardFoundDelegate (name);
		}
	}

	public void OnCardLost(string name) {
		if ((this.OnCardLostDelegate != null) && this.IsScanning) {
			this.OnCardLostDelegate (name);
		}
	}

}
