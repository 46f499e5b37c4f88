/*
 * Keeps sound on or off in PlayerPrefs "vol", 0 for on and 1 for off, and sets the global
 * AudioListener volume to match. Child 0 is shown for on and child 1 for off. An unset key reads
 * 0, so sound starts on.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {
	
	void Start () {
		// Start only activates the matching child and leaves the other in its scene state.
		if (PlayerPrefs.GetInt ("vol") == 0) {
			AudioListener.volume = 1;
			transform.GetChild (0).gameObject.SetActive (true);
		} else {
			AudioListener.volume = 0;
			transform.GetChild (1).gameObject.SetActive (true);
		}
	}

	public void OnButton () {
		PlayerPrefs.SetInt ("vol", 0);
		AudioListener.volume = 1;
		transform.GetChild (0).gameObject.SetActive (true);
		transform.GetChild (1).gameObject.SetActive (false);

	}

	public void OffButton () {
		PlayerPrefs.SetInt ("vol", 1);
		AudioListener.volume = 0;
		transform.GetChild (0).gameObject.SetActive (false);
		transform.GetChild (1).gameObject.SetActive (true);

	}
}
