/*
 * Plays background music and button clicks, and keeps both on/off switches in PlayerPrefs so they
 * persist between runs.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
	public AudioSource musicSource;
	public AudioClip bgmClip;

	public AudioSource sfxSource;
	public AudioClip buttonClickClip;

	public bool IsBGMEnabled {
		get {
			// A missing key reads as 1, so music and effects start enabled on first launch.
			return PlayerPrefs.GetInt("isbgmEnabled", 1) != 0;
		}
		set {
			PlayerPrefs.SetInt("isbgmEnabled", value == true ? 1 : 0);
			// Setting the flag also starts or stops the music at once; Start covers the saved
			// state at launch.
			if (value) {
				musicSource.Play ();
			} else {
				musicSource.Stop ();
			}
		}
	}

	public bool IsSFXEnabled {
		get {
			return PlayerPrefs.GetInt("issfxEnabled", 1) != 0;
		}
		set {
			PlayerPrefs.SetInt("issfxEnabled", value == true ? 1 : 0);
		}
	}

	void Start() {
		if (this.IsBGMEnabled) {
			musicSource.Play ();
		}
	}

	void Update() {

	}

	public void PlayButtonClickSound() {
		if (this.IsSFXEnabled && this.buttonClickClip != null) {
			this.sfxSource.PlayOneShot (this.buttonClickClip);
		}
	}

	public void OnToggleSFX(bool value) {
		// The click plays before the new value is stored, so switching effects off still clicks
		// once and switching them on stays silent.
		this.PlayButtonClickSound ();
		this.IsSFXEnabled = value;
	}

	public void OnToggleBGM(bool value) {
		this.PlayButtonClickSound ();
		this.IsBGMEnabled = value;
	}
}
