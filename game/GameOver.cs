/*
 * Runs once when the result scene opens. It reads the GameOver string set by the driving scenes,
 * shows the completed or failed panel, and tries one interstitial from AdMob, then Chartboost,
 * then Unity Ads. A completed mission may unlock the next episode. The run's Earning is added to
 * TotalEarning, and the unityAd counter advances. Menu, Restart and _Next_Episode show the loading
 * panel and switch scenes after a fixed delay.
 */
using System.Collections;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using ChartboostSDK;
using UnityEngine.Advertisements;

public class GameOver : MonoBehaviour {
	private InterstitialAd interstitial;
	public bool adBool;


	public GameObject Loading;

	public Button Next;
	public Text _Total_Earning ;
	public Text Earning;


	public GameObject _Episode_Completed;
	public GameObject _Episode_Failed;

	
	void Awake () {
	}
		
	void Start () {

		Chartboost.cacheInterstitial(CBLocation.Default);

		interstitial = new InterstitialAd("YOUR_ADMOB_INTERSTITIAL_ID");

		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
		//-------------PlayerPrefs Get--------------

		if (PlayerPrefs.GetString ("GameOver") == "MissionCompleted") {
			adBool = true;
			if (adBool) {
				// The AdMob request starts only a few lines above, so on this first frame it may
				// not be loaded yet, and the other networks are tried instead.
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
			_Episode_Completed.SetActive (true);

			// Unlocks only when the finished episode is the highest one unlocked, up to 20: with
			// UnlockedEpisodes 3 and CurrentEpisode 3 it becomes 4, while replaying episode 2
			// changes nothing.
			if (PlayerPrefs.GetInt ("UnlockedEpisodes") == PlayerPrefs.GetInt ("CurrentEpisode") && PlayerPrefs.GetInt ("UnlockedEpisodes") < 20) {
				PlayerPrefs.SetInt ("UnlockedEpisodes", PlayerPrefs.GetInt ("UnlockedEpisodes") + 1);
				Next.interactable = true;
			}
		} else if (PlayerPrefs.GetString ("GameOver") == "Crashed") {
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
			_Episode_Failed.SetActive (true);
		
		}

		// Also enables Next after a replay or a crash when a later episode is already unlocked,
		// for example unlocked 4 and current 2.
		if (PlayerPrefs.GetInt ("UnlockedEpisodes") > PlayerPrefs.GetInt ("CurrentEpisode"))
			Next.interactable = true;
		//-------------PlayerPrefs Set--------------


		PlayerPrefs.SetInt("TotalEarning",PlayerPrefs.GetInt("TotalEarning") + PlayerPrefs.GetInt("Earning"));
		//-------------UI Set--------------
		_Total_Earning.text = PlayerPrefs.GetInt("TotalEarning").ToString();
		Earning.text = PlayerPrefs.GetInt("Earning").ToString();

		// Each game over moves the stored counter from 0 to 1 to 2 and back to 0; any other value
		// is left unchanged.
		if (PlayerPrefs.GetInt ("unityAd") == 0) {
			PlayerPrefs.SetInt ("unityAd", 1);
		} else if (PlayerPrefs.GetInt ("unityAd") == 1) {
			PlayerPrefs.SetInt ("unityAd", 2);
		} else if (PlayerPrefs.GetInt ("unityAd") == 2) {
			PlayerPrefs.SetInt ("unityAd", 0);
		}
	}
	void OnDestroy(){
		interstitial.Destroy ();
	}
	public void Menu(){
		Loading.SetActive(true);
		StartCoroutine ("Load_Menu");
	}
	public void Restart(){
		Loading.SetActive(true);
		StartCoroutine ("Load_Episode1");
	}

	public void _Next_Episode (){
		Loading.SetActive(true);
		// The episode number is raised before the delayed reload, so the same Episode1 scene
		// starts the next episode.
		PlayerPrefs.SetInt ("CurrentEpisode",PlayerPrefs.GetInt ("CurrentEpisode") + 1);
		StartCoroutine ("Load_Episode1");
	}
	IEnumerator Load_Episode1(){
		yield return new WaitForSeconds (6);
		SceneManager.LoadScene ("Episode1");
	}
	IEnumerator Load_Menu(){
		yield return new WaitForSeconds (5);
		SceneManager.LoadScene ("Menu");
	}
}
