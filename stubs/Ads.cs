// Stand-ins for two ad services, not rebuilt: the ads plugin's AdsManager (AdMob, Leadbolt and
// Heyzap) and Unity Ads' Advertisement. They fetch nothing and record what would be shown.
using System.Collections.Generic;

public class AdsManager
{
	static AdsManager shared;
	public bool showBannerAtTop;
	public string admobBannerID, admobIntertitialID, HeyzapPublisherID, LeadboltApiKey;
	/// <summary>Whether the banner is up, and each interstitial shown, in order.</summary>
	public bool bannerShown;
	public List<string> shown = new List<string>();

	public static AdsManager SharedObject() => shared ??= new AdsManager();

	/// <summary>Nothing to set up: the stand-in reaches no network.</summary>
	public void DisableTestMode() { }
	public void DisableLogger() { }
	public void Initialize() { }

	public void ShowBanner() => bannerShown = true;
	public void HideBanner() => bannerShown = false;
	public void ShowAdmobInterstitial() => shown.Add("AdMob");
	public void ShowLeadboltInterstitial() => shown.Add("Leadbolt");
	public void ShowHeyzapInterstitial() => shown.Add("Heyzap");
	/// <summary>An interstitial once shown stays in the record; hiding it changes nothing here.</summary>
	public void HideAdmobInterstitial() { }
	public void HideLeadboltInterstitial() { }
	public void HideHeyzapInterstitial() { }
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static bool initialized;
		/// <summary>How many Unity ads were shown.</summary>
		public static int shown;
		public static void Initialize(string gameId, bool testMode) => initialized = true;
		/// <summary>The stand-in has an ad at hand as soon as it is initialized.</summary>
		public static bool isReady() => initialized;
		public static void Show() => shown++;
	}
}
