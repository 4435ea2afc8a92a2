using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class AdsInilization : MonoBehaviour {
	
	/// <summary>
	/// Static, so the AdMob interstitial shows at most once per app run, across scenes.
	/// </summary>
	public static bool isAdsDisplayed = false;
	
	void Start () {
		
		AdsManager adsObject = AdsManager.SharedObject();
		
		adsObject.DisableTestMode();
		
		adsObject.DisableLogger(); // or will give the log
		
		adsObject.showBannerAtTop = true; // or will display at bottom
		
		// for AdMob Banner & Intertitial
		adsObject.admobBannerID = "YOUR_ADMOB_BANNER_ID"; // YOUR ADMOB BANNER ID
		adsObject.admobIntertitialID = "YOUR_ADMOB_INTERSTITIAL_ID"; // YOUR ADMOB INTERTITIAL ID
		
		// for HeyZap, Optional
		adsObject.HeyzapPublisherID = "YOUR_HEYZAP_PUBLISHER_ID"; // YOUR HEYZAP PUBLISHER ID
		
		// INFO: MUST Call this before calling the first Ads Method
		// Only Once, Not for every scene :)
		adsObject.Initialize();
		
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID",true);//Unity Ads
		
		StartCoroutine(ShowAdWhenReady());
	}

	void Update () {

	}


	void ShowAd(){
		if(isAdsDisplayed == false){
			AdsManager.SharedObject().ShowAdmobInterstitial(); // AdMob Intertitial
			isAdsDisplayed= true;
		}
	}
	/// <summary>
	/// Checks once per frame until Unity Ads reports a ready ad, then shows it; this waits for as
	/// long as the object lives.
	/// </summary>
	IEnumerator ShowAdWhenReady() {
		while (!Advertisement.isReady())
			yield return null;
		
		Advertisement.Show();
	}
}
