/*
 * Checks a PlayerPrefs flag every frame, and when it reads "true" clears it and adds 5000 cash;
 * rewardedVideoFtn starts a Unity video ad.
 */
using UnityEngine;

public class rewardedVideo : MonoBehaviour {

	private AdsManager manager;

	void Start () {

		manager = AdsManager.SharedObject ();

	}

	void Update () {

		if (PlayerPrefs.GetString ("GetReward").Equals ("true")) {

			// The flag is cleared before paying, so each time it is set adds 5000 only once.
			PlayerPrefs.SetString ("GetReward", "false");
			PlayerPrefs.Save();
						
			PlayerPrefs.SetInt("cashEarned",PlayerPrefs.GetInt("cashEarned")+5000);
			PlayerPrefs.Save();


		}
	}

	public void rewardedVideoFtn(){

		bool watched = VideoAd.instance.PlayUnityVideoAd();
		print("watched: " + watched );

	}
}
