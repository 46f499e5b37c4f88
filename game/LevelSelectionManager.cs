using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
/// <summary>
/// Level selection manager....Use to manage the what level been selected by the user whether it is unlocked or not.Level selection
/// manager also manages the screen from where user can select his/her preffered level only  the unlocked levels can be selected.
/// </summary>
public class LevelSelectionManager : MonoBehaviour {

	/// <summary>
	/// Loading screen containing game object of the loading screen
	/// </summary>
	public GameObject _Loading;
	/// <summary>
	/// Episode container which refers to the view the contain all the unlocked episodes and Episode that not been lock..
	/// </summary>
	public GameObject _Episode_Container;

	/// <summary>
	/// An UnlockedEpisodes value of 0 means never set, so the first episode is always unlocked.
	/// </summary>
	void Start () {
		if (PlayerPrefs.GetInt ("UnlockedEpisodes") == 0)
			PlayerPrefs.SetInt ("UnlockedEpisodes",1);
		Set_Episodes_Interactable ();
	}

	/// <summary>
	/// Sets the episodes_ interactable.
	/// </summary>
	public void Set_Episodes_Interactable(){
		// Children 0..UnlockedEpisodes-1 are enabled. This assumes the container has at least that
		// many children, or GetChild throws.
		for (int k = 0; k < PlayerPrefs.GetInt ("UnlockedEpisodes"); k++) {
			_Episode_Container.transform.GetChild (k).GetComponent<UnityEngine.UI.Button> ().interactable = true;
		}
	}
	
	/// <summary>
	/// Backs the current scene to the privious selected scene and activete the selected scene.
	/// </summary>
	public void Back(){
		_Loading.SetActive(true);
		StartCoroutine ("Load_Env");
	}

	/// <summary>
	/// Loads the level selected button. After the Level is selected by Usar then its name is callen as Episode_Name by which the level is identified and accorindgly enables the selected Level.
	/// </summary>
	/// <param name="Episode_Name">Episode_ name.</param>
	public void Load_Episode_Clicked(string Episode_Name){
		_Loading.SetActive(true);
		// Matching is by substring and the last match wins, e.g. "Episode12" matches 1, 2 and 12,
		// so the result is 12. Child 0 is never tested, so CurrentEpisode is left unchanged for a
		// name that matches no k.
		for (int k = 1; k <= _Episode_Container.transform.childCount; k++) {
			if (Episode_Name.Contains (k.ToString ()))
				PlayerPrefs.SetInt ("CurrentEpisode", k);
		}
		StartCoroutine ("Load_Episode");
	}

	/// <summary>
	/// Every episode shares the scene "Episode1", which reads CurrentEpisode.
	/// </summary>
	IEnumerator Load_Episode (){
		AsyncOperation asyn = SceneManager.LoadSceneAsync("Episode1");
		yield return asyn;
	}
	IEnumerator Load_Env(){
		AsyncOperation asyn = SceneManager.LoadSceneAsync("Env");
		yield return asyn;
	}
}
