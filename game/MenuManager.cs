/*
 * Drives the main menu. An AdMob interstitial is requested on Start, and Update shows it on the
 * first frame it reports loaded. The play button loads the Garage scene asynchronously behind the
 * loading panel. Quitting takes two presses, counted in the aaa preference.
 */
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;
using GoogleMobileAds;
using UnityEngine.Advertisements;
using ChartboostSDK;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour {

	private InterstitialAd interstitial;
	public GameObject _Loading;
	public bool adBool = true;

	// Use this for initialization
	void Start () {

		// adBool is cleared once the interstitial is shown, so it shows once per menu visit.
		adBool = true;

		interstitial = new InterstitialAd("YOUR_ADMOB_INTERSTITIAL_ID");

		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);

		PlayerPrefs.SetInt ("aaa", 0);
}
	
	// Update is called once per frame
	void Update () {

		if (adBool) {
			if (interstitial.IsLoaded ()) {
				interstitial.Show ();
				adBool = false;
			}
		}
	}

	void OnDestroy(){
		interstitial.Destroy ();
	}

	public void Play_Button(){
		_Loading.SetActive(true);
		StartCoroutine ("Load_Garage");
	}

	IEnumerator Load_Garage(){
		AsyncOperation asyn = SceneManager.LoadSceneAsync("Garage");
		yield return asyn;
	}
	public void More_Games_Button(){
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Games");
	}
	 public void Privacy() {
         Application.OpenURL("https://privacy.example/");
     }

	public void Game_Quit(){
		// Start resets aaa to 0, so the first press only arms it and the second press during the
		// same visit quits.
		if (PlayerPrefs.GetInt ("aaa") == 0) {
			PlayerPrefs.SetInt ("aaa", 1);
		} else {
			Application.Quit ();
		}
	}
}
