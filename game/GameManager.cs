using System.Collections;
using System.Collections.Generic;
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
/// <summary>
/// Game manager. a class used to all the game opertion like pause , continue ,restart, go to menu
/// </summary>
public class GameManager : MonoBehaviour {

	private InterstitialAd interstitial;
	public bool adBool;

	/// <summary>
	/// Container of the Can holding target and position placed in scene . Those container containing Green Cans represent Target and
	/// other container containing a pair of Cans in Red represent the position where the life cycle of the level will decrease
	/// if the wrong Position is used at any instant. To get the position right every time refer the Target Container and use
	/// the can position with large size as the position.
	/// </summary>
	public GameObject _Pickup_Stops ;
	/// <summary>
	/// The _ drop_ stops refers to the game object that contain a pair of can with green in its color and at the exact position
	///  the vehicle have to drive.
	/// </summary>
	public GameObject _Drop_Stops;

	private int _Station_Pickup_Flag ;
	private int _Station_Drop_Flag;
	/// <summary>
	/// The _ pause_ screen. when user presses the Pause button from the game than this screen gets visisable.
	/// </summary>
	public GameObject _Pause_Screen;
	public GameObject Loading;


	/// <summary>
	/// Clears the previous result before the episode runs, so the results screen only sees an
	/// outcome written during this play.
	/// </summary>
	void Awake(){
		PlayerPrefs.SetInt ("pausemenu",0);

		PlayerPrefs.SetString ("GameOver",string.Empty);
	}

	void Start () {

		Chartboost.cacheInterstitial (CBLocation.Default);

		interstitial = new InterstitialAd("YOUR_ADMOB_INTERSTITIAL_ID");

		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
	}

	void OnDestroy(){
		interstitial.Destroy ();
	}

	/// <summary>
	/// Set_s the drop_ stop.
	/// </summary>
	public void Set_Drop_Stop(){
		_Drop_Stops.SetActive (true);
	}

	/// <summary>
	/// Go the specified gm.
	/// </summary>
	/// <param name="gm">Gm.</param>
	public void Go(GameObject gm){
		GameObject.FindGameObjectWithTag ("OUTHELP").GetComponent<Animation> ().CrossFade ("INHELPANI");
		gm.SetActive (false);
	}

	/// <summary>
	/// Horn_s the down..plays the horn when the button called horn is pressed down
	/// </summary>
	public void Horn_Down(){
		FindObjectOfType<GameConditioner> ().GetComponent<AudioSource> ().Play ();
	}

	/// <summary>
	/// Horn_s the up.stops the horn when up button called horn stops
	/// </summary>
	public void Horn_Up(){
		FindObjectOfType<GameConditioner> ().GetComponent<AudioSource> ().Stop ();
	}

	/// <summary>
	/// Time.timeScale 0 freezes physics and WaitForSeconds coroutines until _Continue, _Restart or
	/// _Menu sets it back to 1.
	/// </summary>
	public void _Pause(){
		adBool = true;
		if (adBool) {
			if (interstitial.IsLoaded ()) {
				interstitial.Show ();
				adBool = false;
			} else if (Chartboost.hasInterstitial (CBLocation.Default)) {
				Chartboost.showInterstitial (CBLocation.Default);
				adBool = false;
			} else if (Advertisement.IsReady ()) {
				Advertisement.Show ();
				adBool = false;
			}
		}

		PlayerPrefs.SetInt ("pausemenu",1);
		_Pause_Screen.SetActive (true);
		Time.timeScale = 0;
	}
	public void _Continue(){
		adBool = false;
		Time.timeScale = 1;
		PlayerPrefs.SetInt ("pausemenu",0);
		_Pause_Screen.SetActive (false);
	}
	public void _Restart(){
		Time.timeScale = 1;
		// "pausemenu" is left at 1 on restart, and Awake resets it to 0 in the reloaded scene.
		PlayerPrefs.SetInt ("pausemenu",1);
		Loading.SetActive (true);
		StartCoroutine ("Load_Restart");
	}

	public void _Menu(){
		Time.timeScale = 1;
		Loading.SetActive(true);
		StartCoroutine ("Load_Menu");
	}
	IEnumerator Load_Menu(){
		AsyncOperation asyn = SceneManager.LoadSceneAsync("Menu");
		yield return asyn;
	}
	IEnumerator Load_Restart(){
		AsyncOperation asyn = SceneManager.LoadSceneAsync("Episode1");
		yield return asyn;
	}
}
