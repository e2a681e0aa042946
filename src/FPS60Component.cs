/*
 * Asks Unity to render at 60 frames per second once the component starts.
 */
using UnityEngine;

public class FPS60Component : MonoBehaviour {
	void Start() {
		Application.targetFrameRate = 60;
	}
}
