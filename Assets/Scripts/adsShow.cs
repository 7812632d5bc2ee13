/*
 * Sets the interstitial and Unity Ads IDs on the shared AdsManager during Awake and initialises
 * it, then offers two public methods that each show one kind of ad.
 */
using UnityEngine;


public class adsShow : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		AdsManager manager = AdsManager.SharedObject ();
	    manager.admobIntertitialID = "YOUR_ADMOB_INTERSTITIAL_ID";
	    manager.UnityAdsId = "YOUR_UNITY_ADS_GAME_ID";
	    manager.Initialize ();
	}

	void Start () {
	
	}

	void Update () {
	
	}

	public void callUnityAds(){
		AdsManager.SharedObject().ShowUnityADS();
	}

	public void AdmobInterstital( ){
		AdsManager.SharedObject().ShowAdmobInterstitial();
	}


}
