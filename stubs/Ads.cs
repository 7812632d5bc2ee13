// Stand-in for the ad SDKs (the ads manager, Heyzap, AppTracker, the rewarded video): no network;
// each call writes one log line saying what it did.
using UnityEngine;

public class AdsManager
{
	static AdsManager shared;
	public string admobIntertitialID, admobBannerID, UnityAdsId, HeyzapPublisherID;
	public bool showBannerAtTop;

	public static AdsManager SharedObject () => shared ?? (shared = new AdsManager ());

	public void Initialize () => Debug.Log ("ads: initialised with AdMob interstitial " + admobIntertitialID + ", banner " + admobBannerID + (showBannerAtTop ? " at the top" : "") + ", Unity Ads " + UnityAdsId + ", Heyzap " + HeyzapPublisherID);
	public void DisableTestMode () => Debug.Log ("ads: test mode off");
	public void DisableLogger () => Debug.Log ("ads: logger off");
	public void ShowUnityADS () => Debug.Log ("ads: Unity Ads video shown");
	public void ShowAdmobInterstitial () => Debug.Log ("ads: AdMob interstitial shown");
	public void HideAdmobInterstitial () => Debug.Log ("ads: AdMob interstitial hidden");
	public void HideBanner () => Debug.Log ("ads: banner hidden");
}

public static class AppTrackerAndroid
{
	public static void loadModuleToCache (string module) => Debug.Log ("AppTracker: " + module + " cached");
}

public class VideoAd
{
	public static VideoAd instance = new VideoAd ();

	// The video plays to its end at once, and raises the reward flag as a finished video does.
	public bool PlayUnityVideoAd ()
	{
		Debug.Log ("VideoAd: rewarded video played");
		PlayerPrefs.SetString ("GetReward", "true");
		return true;
	}
}

namespace Heyzap
{
	public static class HeyzapAds
	{
		public static void start (string publisherId, int options) => Debug.Log ("Heyzap: started for " + publisherId);
	}

	public static class HZIncentivizedAd
	{
		public static void Fetch () => Debug.Log ("Heyzap: incentivized ad fetched");
	}

	public static class HZInterstitialAd
	{
		public static void Show () => Debug.Log ("Heyzap: interstitial shown");
	}
}
