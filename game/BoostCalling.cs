/*
 * Shows one full-screen ad per scene load as soon as one is ready, checking every frame: the AdMob
 * interstitial is preferred, Chartboost is the fallback, and clearing adBool ends further
 * attempts.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using GoogleMobileAds;
using UnityEngine.Advertisements;
using ChartboostSDK;

public class BoostCalling : MonoBehaviour {

	private InterstitialAd interstitial;
	public bool adBool = true;

	// Use this for initialization
	void Start () {
		adBool = true;

		// Caching starts here so hasInterstitial can become true in a later Update.
		Chartboost.cacheInterstitial (CBLocation.Default);

		interstitial = new InterstitialAd("YOUR_ADMOB_INTERSTITIAL_ID");

		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
	}
	
	// Update is called once per frame
	void Update () {
		if (adBool) {
			if (interstitial.IsLoaded ()) {
				interstitial.Show ();
				adBool = false;
			} else if (Chartboost.hasInterstitial (CBLocation.Default)) {
				Chartboost.showInterstitial (CBLocation.Default);
				adBool = false;
			}
		}
	}

	void OnDestroy(){
		interstitial.Destroy ();
	}
}
