/*
 * Runs the splash screen. On the first Awake in the process it configures AdsManager and Heyzap
 * and caches a video ad. Start runs a coroutine that waits five seconds, shows an AdMob
 * interstitial unless the bundle was bought, then schedules startScene to load MainMenu
 * asynchronously and set start.
 */
using UnityEngine;
using System.Collections;
using Heyzap;

public class splash : MonoBehaviour {
	public  static bool showOnce = true;
	public static bool initilizeOnce = true;
	private AsyncOperation async = null;
	string levelName ;

	private bool bundlePurchased ;


	

	void Awake () {
	

		// initilizeOnce is static, so this setup runs once per process even if the splash scene
		// loads again.
		if (initilizeOnce) {

			initilizeOnce=false;
			
			Time.timeScale=1;
			start = false;
			
			
			// bundlePurchased is read from PlayerPrefs only inside this guarded block, so a later
			// splash instance in the same run keeps the default false.
			if(PlayerPrefs.GetString("bundlePurchased").Equals("true"))
			{
				bundlePurchased = true;
			}
			else{
				bundlePurchased = false;
			}

			AdsManager manager = AdsManager.SharedObject();

			manager.DisableTestMode();
			
			manager.DisableLogger();
			
			manager.showBannerAtTop = true;
			manager.UnityAdsId = "YOUR_UNITY_ADS_GAME_ID";
			manager.admobBannerID = "YOUR_ADMOB_BANNER_ID";
			manager.admobIntertitialID = "YOUR_ADMOB_INTERSTITIAL_ID";
			manager.HeyzapPublisherID = "YOUR_HEYZAP_PUBLISHER_ID";

			HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", 0);
			manager.Initialize();
			
			Heyzap.HZIncentivizedAd.Fetch();
			
			CachevideoAd();


		}
	}

	void CachevideoAd(){
		AppTrackerAndroid.loadModuleToCache("video");

		print ("cashe Video Ad");
	}

	void showAd() {

		print ("inside");
		
		if (!bundlePurchased) {
			Heyzap.HZInterstitialAd.Show();
		}
		
		Invoke("startScene",1.0f);
	}

	private IEnumerator showAdCoroutine() {
		print ("inside 1");
		Time.timeScale=1;

		// WaitForSeconds counts scaled time, which is why timeScale is set to 1 just above; at 0
		// the wait would never end.
		yield return new WaitForSeconds(5.0f);
		print ("inside");
		
		if (!bundlePurchased) {
			AdsManager.SharedObject().ShowAdmobInterstitial();
		}
		
		
		
		// Invoke also uses scaled time, so startScene runs 0.5 seconds after the interstitial
		// request.
		Invoke("startScene",0.5f);
		
		yield return new WaitForSeconds(5.0f);
	}




	void startScene(){

		async = Application.LoadLevelAsync(levelName);
		start = true;
	}




		// Use this for initialization
	void Start () {
		levelName = "MainMenu";
		StartCoroutine (showAdCoroutine ());

	}
	
	// Update is called once per frame
	private bool start ;
	void Update () {

		if (start) {
			LoadALevel( levelName);
		}
	}

	IEnumerator LoadALevel(string levelName) {
		async = Application.LoadLevelAsync(levelName);
		yield return async;

	}


}
