using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;
using GoogleMobileAds;
using UnityEngine.Advertisements;
using ChartboostSDK;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Garage_manager is use to manage the Garage Screen where player can select his vehicle that he want to play with.
/// </summary>
public class Garage_Manager : MonoBehaviour {

	/// <summary>
	/// Garage screen. Each vehicle is a child of _Container, and index selects it.
	/// </summary>
	private InterstitialAd interstitial;
	public bool adBool;
	/// <summary>
	/// Loading screen containing game object of the loading screen
	/// </summary>
	public GameObject _Loading;
	/// <summary>
	/// Index value is the number value of vehcile selected by the user.
	/// </summary>
	private int index;
	/// <summary>
	/// Buy screen containing game object of Buy Screen.
	/// </summary>
	public GameObject _Buy;
	/// <summary>
	/// Reference of GameObject Next placed in Inspector having Next Button
	/// </summary>
	public GameObject _Next;
	/// <summary>
	/// All Collven amount stored in player preference which player earn while playing a game .
	/// </summary>
	public Text _TotalEarning;
	/// <summary>
	/// Displaying cost of vehicle faile but not yet purchased by user.
	/// </summary>
	public Text _Curent_Auto_Price;

	/// <summary>
	/// Container game object of the veiws.
	/// </summary>
	public GameObject _Container;
	/// <summary>
	/// Each vehcile have its specific and unique which shown in the spec game object.
	/// </summary>
	public GameObject _Specs;

	void Awake(){
	}

	// Use this for initialization
	void Start () {
	
		Chartboost.cacheInterstitial (CBLocation.Default);

		interstitial = new InterstitialAd("YOUR_ADMOB_INTERSTITIAL_ID");

		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
		// The first vehicle's ownership flag is set here, but Bought_Or_Not_Check reads the key
		// name + index. Only a child named "AutoMobile0" at index 0 would match this key.
		PlayerPrefs.SetInt ("AutoMobile00",1);
		// "Auto" is reset to the shown vehicle on entry, and Next stores the choice again.
		PlayerPrefs.SetInt ("Auto",index);
		_TotalEarning.text = PlayerPrefs.GetInt("TotalEarning").ToString();

		// Runs once per install. Every child except the first gets 10000 added to its "Cost"+name
		// pref, so each price starts at 10000 if nothing was set before.
		if (PlayerPrefs.GetInt ("StartedFirstTime") == 0) {
			PlayerPrefs.SetInt ("StartedFirstTime",1);

			// k starts at 1, so the first vehicle keeps a cost of 0.
			for (int k = 1; k < _Container.transform.childCount; k++) {
				PlayerPrefs.SetInt("Cost"+_Container.transform.GetChild(k).name,PlayerPrefs.GetInt("Cost"+_Container.transform.GetChild(k).name) + 10000);
				Debug.Log(PlayerPrefs.GetInt("Cost"+_Container.transform.GetChild(k).name));
			}
		}


		Bought_Or_Not_Check ();
	}

	void OnDestroy(){
		interstitial.Destroy ();
	}

	/// <summary>
	/// Rewards 500 coins whether or not an ad was actually shown, and shows the new total.
	/// </summary>
	public void WatchThis(){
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
		PlayerPrefs.SetInt("TotalEarning",PlayerPrefs.GetInt("TotalEarning") + 500); 
		_TotalEarning.text = PlayerPrefs.GetInt("TotalEarning").ToString();

	}

	/// <summary>
	/// Ns this instance Enables the vehicle in the view and disables the privious corresponding vehicle.
	/// </summary>
	public void N(){
		// The upper bound stops index from going past the last child. The index>-1 check always
		// holds here, because index never drops below 0.
		if (index < _Container.transform.childCount-1) {
			if(index>-1)
				_Container.transform.GetChild (index).gameObject.SetActive (false);
			
			index += 1;
			_Container.transform.GetChild (index).gameObject.SetActive (true);
			Bought_Or_Not_Check ();
		}
	}
	/// <summary>
	/// Ps this instance..Enables the vehicle in the view and disables the privious corresponding vehicle.
	/// </summary>
	public void P(){
		// Stops at index 0. The inner bound check always holds once the N limit is kept.
		if (index >= 1) {
			if (index<_Container.transform.childCount)
				_Container.transform.GetChild (index).gameObject.SetActive (false);
			
			index -= 1;
			_Container.transform.GetChild (index).gameObject.SetActive (true);
			Bought_Or_Not_Check ();
		}
	}
	/// <summary>
	/// Backs the current Scene goes back to the privious Scene.
	/// </summary>
	public void Back(){
		_Loading.SetActive(true);
		StartCoroutine ("Load_Back_Menu");
	}
	IEnumerator Load_Back_Menu(){
		AsyncOperation asyn = SceneManager.LoadSceneAsync("Menu");
		yield return asyn;
	}

	public void Next(){
		_Loading.SetActive (true);
		PlayerPrefs.SetInt ("Auto",index);
		StartCoroutine ("Load_Next");
	}
	IEnumerator Load_Next(){
		AsyncOperation asyn = SceneManager.LoadSceneAsync("Env");
		yield return asyn;
	}

	/// <summary>
	/// Bought_s the or_not_check that means Weather the player had already bought the selected car or not . 
	/// if player have already bought the selected car then Next button will be visible else Buy Button will be visible.
	/// </summary>
	public void Bought_Or_Not_Check(){
		// The ownership key is the child's name followed by its index, e.g. "Car" at index 2 gives
		// "Car2". Renaming or reordering the children loses the purchases.
		_Curent_Auto_Price .text = PlayerPrefs.GetInt("Cost"+_Container.transform.GetChild(index).name).ToString();
		if (PlayerPrefs.GetInt (_Container.transform.GetChild (index).name + index.ToString ()) == 1) {
			_Next.GetComponent<UnityEngine.UI.Button> ().interactable = true;
			this._Buy.SetActive (false);
			_Curent_Auto_Price .text = "0";
		} else {
			_Next.GetComponent<UnityEngine.UI.Button> ().interactable = false;
			_Buy.SetActive (true);
		}
	}


	/// <summary>
	/// Buy_s the auto.. if player have sufficent amount in its account than this method will be called and user can buy the selected vehicle.
	/// </summary>
	public void _Buy_Auto(){
		// A purchase needs TotalEarning >= cost. If there are not enough coins, nothing happens
		// and no message is shown.
		if (PlayerPrefs.GetInt ("TotalEarning") >= PlayerPrefs.GetInt("Cost"+_Container.transform.GetChild(index).name)) {
			PlayerPrefs.SetInt("TotalEarning",PlayerPrefs.GetInt("TotalEarning") - PlayerPrefs.GetInt("Cost"+_Container.transform.GetChild(index).name));
			_TotalEarning.text = PlayerPrefs.GetInt("TotalEarning").ToString ();
			_TotalEarning.GetComponent<Animation> ().CrossFade ("Blinko");
			// Sets the same name+index key that Bought_Or_Not_Check reads.
			PlayerPrefs.SetInt (_Container.transform.GetChild (index).name.ToString () + index.ToString (), 1);
			_Buy.SetActive (false);
			_Curent_Auto_Price .text = "0";
			_Next.GetComponent<UnityEngine.UI.Button> ().interactable = true;

		}


	}
}
