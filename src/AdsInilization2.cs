using UnityEngine;

public class AdsInilization2 : MonoBehaviour {
	
	/// <summary>
	/// Static, so it keeps its value across scenes for the whole app run.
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

		// for Leadbolt, Optional
		adsObject.LeadboltApiKey = "YOUR_LEADBOLT_SECTION_ID";
		adsObject.LeadboltApiKey = "YOUR_LEADBOLT_API_KEY";
		
		// for HeyZap, Optional
		adsObject.HeyzapPublisherID = "YOUR_HEYZAP_PUBLISHER_ID"; // YOUR HEYZAP PUBLISHER ID
		
		adsObject.Initialize();  // INFO: MUST Call this before calling the first Ads Method
										// Only Once, Not for every scene :) 
		
		Invoke("ShowAd",2.5f);
	}
	
	void Update () {

	}
	
	void ShowAd(){
		if(isAdsDisplayed == false){
			AdsManager.SharedObject().ShowAdmobInterstitial(); // AdMob Intertitial
			isAdsDisplayed= true;
		}
	}
}
