using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Limit out.Is a script that contain a set of instruction that will decide when the game will be over.
/// </summary>
public class LimitOut : MonoBehaviour {


	/// <summary>
	/// Only the vehicle's "Underside" collider ends the run, which counts as a crash.
	/// </summary>
	void OnTriggerEnter(Collider col){
		if (col.tag == "Underside") {
			PlayerPrefs.SetString ("GameOver", "Crashed");
			SceneManager.LoadScene ("GameOver");
		}
	}
}
