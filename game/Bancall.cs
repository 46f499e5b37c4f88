using UnityEngine;
using GoogleMobileAds.Api;

public class Bancall : MonoBehaviour {

	BannerView bannerView;

	// Use this for initialization
	void Start () {
		// A top-left banner is requested on every Start, and destroyed with this component.
		bannerView = new BannerView("YOUR_ADMOB_BANNER_ID", AdSize.Banner, AdPosition.TopLeft);
		AdRequest request = new AdRequest.Builder().Build();
		bannerView.LoadAd(request);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnDestroy(){
		bannerView.Destroy ();
	}
}
