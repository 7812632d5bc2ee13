/*
 * Runs the game's scripts the way the engine would. Each test builds objects, adds scripts, steps
 * 0.05 s frames with Run and then checks objects, PlayerPrefs and the captured console log. The
 * constructor clears static state left by the previous test: the object list, the prefs, the held
 * keys, the skip flag and the splash's once flag. It also captures the console, so ad and store
 * log lines can be asserted.
 */
using System;
using System.IO;
using OnePF;
using UnityEngine;
using Xunit;

// The scripts, PlayerPrefs and the engine stand-in keep static state.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test runs the scripts as the engine does: components on objects, frames stepped.
public class ScriptTests
{
	readonly StringWriter log = new StringWriter ();

	public ScriptTests ()
	{
		// Loading a level drops the objects the previous test left. The name Track2 also picks the
		// intro clips the intro test checks, and it is the level the splash test expects before
		// MainMenu.
		Application.LoadLevelAsync ("Track2");
		PlayerPrefs.DeleteAll ();
		Input.held.Clear ();
		CarControl.skip = false;
		// Resetting the flag lets the splash's one-time ad setup run again in each test.
		splash.initilizeOnce = true;
		// Debug.Log writes to the console, so every log line from the scripts and the ad and store
		// calls lands in log.
		Console.SetOut (log);
	}

	static void Run (float seconds)
	{
		// 20 frames a second: Run (0.05f) is one frame and Run (4) is 80.
		for (int frame = 0; frame < seconds * 20; frame++)
			Engine.Step (0.05f);
	}

	static GameObject Made (bool active = true)
	{
		GameObject made = new GameObject ();
		made.SetActive (active);
		return made;
	}

	static GameObject Car ()
	{
		GameObject car = Made ();
		car.tag = "playerControl";
		for (int i = 0; i < 2; i++)
		{
			GameObject part = Made ();
			part.AddComponent<Rigidbody> ();
			part.transform.parent = car.transform;
		}
		return car;
	}

	static RigidbodyConstraints Body (GameObject car, int child) => car.transform.GetChild (child).GetComponent<Rigidbody> ().constraints;

	// The race's objects as the scene sets them, then the camera object is activated.
	static cameraAnimate Race ()
	{
		// Kept inactive until every field is set, so cameraAnimate wakes with its references in
		// place.
		GameObject camera = Made (false);
		camera.AddComponent<Animation> ();
		cameraAnimate intro = camera.AddComponent<cameraAnimate> ();
		intro.control1 = Car ();
		intro.control2 = Car ();
		intro.control3 = Car ();
		intro.fader = Made (false);
		intro.fader.AddComponent<faderScreen> ();
		intro.fader.AddComponent<GUITexture> ();
		intro.gui = Made (false);
		intro.pickups = Made (false);
		intro.skipbtn = Made ();
		intro.OpponentCars = new [] { Made () };
		intro.OpponentCars [0].AddComponent<AI_Script> ();
		intro.OpponentCars2 = new [] { Made () };
		intro.OpponentCars2 [0].AddComponent<AI_Script1> ();
		intro.AIScript = new AI_Script [1];
		intro.AIScript1 = new AI_Script1 [1];
		camera.SetActive (true);
		return intro;
	}

	[Fact]
	public void FlaresBrightenAsTheTimerRunsDown ()
	{
		flares lights = Made ().AddComponent<flares> ();
		LensFlare right = (lights.flarer = Made ()).AddComponent<LensFlare> ();
		LensFlare left = (lights.flarel = Made ()).AddComponent<LensFlare> ();
		// The times add up: the checks fall at 1 s, 3 s and 6 s of total time.
		foreach ((float seconds, float brightness) in new [] { (1f, 0.5f), (2f, 0.55f), (3f, 0.89f) })
		{
			Run (seconds);
			Assert.Equal (brightness, right.brightness);
			Assert.Equal (brightness, left.brightness);
		}
	}

	[Fact]
	public void TheFlaggedCarIsTheOneThatRaces ()
	{
		PlayerPrefs.SetString ("blueCarControl", "True");
		cameraAnimate intro = Race ();
		Assert.True (intro.control2.activeSelf);
		Assert.Equal (RigidbodyConstraints.FreezeAll, Body (intro.control2, 1));
		Assert.False (intro.control1.activeSelf || intro.control3.activeSelf);
		Assert.Same (intro.OpponentCars [0].GetComponent<AI_Script> (), intro.AIScript [0]);
		Assert.Same (intro.OpponentCars2 [0].GetComponent<AI_Script1> (), intro.AIScript1 [0]);
	}

	[Fact]
	public void WithNoCarFlaggedAllThreeStayAsSet ()
	{
		cameraAnimate intro = Race ();
		foreach (GameObject car in new [] { intro.control1, intro.control2, intro.control3 })
		{
			Assert.True (car.activeSelf);
			// The constraints are None (0) or FreezeAll (1), so the OR is None only when neither
			// child is frozen.
			Assert.Equal (RigidbodyConstraints.None, Body (car, 0) | Body (car, 1));
		}
	}

	[Fact]
	public void TheIntroFliesOverTrack2ThenFades ()
	{
		cameraAnimate intro = Race ();
		Animation clips = intro.animation;
		// One frame lets cameraAnimate's Start run and set up the clips.
		Run (0.05f);
		Assert.Equal (new [] { 0.5f, 0.5f, 0.8f }, new [] { clips ["track2CamAnim1"].speed, clips ["track2CamAnim2"].speed, clips ["track2CamAnim3"].speed });
		Assert.True (clips.IsPlaying ("track2CamAnim1"));
		Assert.Contains ("interstitial hidden", log.ToString ());
		Assert.Contains ("banner hidden", log.ToString ());
		// The fader turns on between 3.95 s and 4.15 s while the first clip still plays. The clip
		// has stopped a second later.
		Run (3.9f);
		Assert.False (intro.fader.activeSelf);
		Run (0.2f);
		Assert.True (intro.fader.activeSelf);
		Assert.True (clips.IsPlaying ("track2CamAnim1"));
		Run (1);
		Assert.False (clips.IsPlaying ("track2CamAnim1"));
		// The fader is reset by hand and playCamera4 is called as the first clip's animation event
		// would. The second clip then fades between 3.2 s and 3.3 s.
		intro.fader.SetActive (false);
		intro.playCamera4 ();
		Assert.True (clips.IsPlaying ("track2CamAnim2"));
		Run (3.2f);
		Assert.False (intro.fader.activeSelf);
		Run (0.1f);
		Assert.True (intro.fader.activeSelf);
	}

	[Fact]
	public void SpaceSkipsTheIntro ()
	{
		cameraAnimate intro = Race ();
		Run (0.05f);
		Input.held.Add (KeyCode.Space);
		// One frame with Space held is enough for the skip.
		Run (0.05f);
		Assert.True (intro.gui.activeSelf && intro.pickups.activeSelf && CarControl.skip);
		Assert.False (intro.fader.activeSelf || intro.gameObject.activeSelf || intro.skipbtn.activeSelf);
		Assert.False (intro.fader.GetComponent<faderScreen> ().enabled || intro.fader.GetComponent<GUITexture> ().enabled);
		Run (4);
		Assert.False (intro.fader.activeSelf);
	}

	[Fact]
	public void PurchasesPayOnlyWhenTheStoreReportsSuccess ()
	{
		inAppMenu menu = Made ().AddComponent<inAppMenu> ();
		Run (0.05f);
		menu.InappFtn ("cash30");
		Assert.Equal ("cash30", PlayerPrefs.GetString ("currentlyPurchasedItem"));
		// The failure is answered inside InappFtn; the menu's handler logs the event's name and
		// pays nothing.
		Assert.Contains ("purchaseFailedEvent", log.ToString ());
		Assert.Equal (0, PlayerPrefs.GetInt ("cashEarned"));
		// Cash adds up: cash30 gives 30000, and cash70 brings it to 100000. cash0 adds nothing,
		// and bundle100 adds 100000 for 200000. The banner is hidden only once the bundle is
		// bought.
		foreach ((string item, int cash) in new [] { ("cash30", 30000), ("cash70", 100000), ("cash0", 100000), ("bundle100", 200000) })
		{
			Assert.DoesNotContain ("banner hidden", log.ToString ());
			PlayerPrefs.SetString ("currentlyPurchasedItem", item);
			// The success event is raised directly, since purchaseProduct only ever reports
			// failure.
			OpenIABEventManager.purchaseSucceededEvent (new Purchase ());
			Assert.Equal (cash, PlayerPrefs.GetInt ("cashEarned"));
		}
		Assert.Equal ("true", PlayerPrefs.GetString ("bundlePurchased"));
		Assert.Contains ("banner hidden", log.ToString ());
	}

	[Fact]
	public void AWatchedVideoPaysOnce ()
	{
		rewardedVideo video = Made ().AddComponent<rewardedVideo> ();
		video.rewardedVideoFtn ();
		Run (0.1f);
		Assert.Equal (5000, PlayerPrefs.GetInt ("cashEarned"));
		// The reward flag is set back to "false" after paying, so the 5000 is counted once.
		Assert.Equal ("false", PlayerPrefs.GetString ("GetReward"));
	}

	[Fact]
	public void AdButtonsShowTheirAds ()
	{
		adsShow buttons = Made ().AddComponent<adsShow> ();
		buttons.callUnityAds ();
		buttons.AdmobInterstital ();
		// The initialise line, with the Unity Ads ID, must come before both shows.
		Assert.Matches ("initialised[^\n]*YOUR_UNITY_ADS_GAME_ID.*\n.*Unity Ads video shown.*\n.*AdMob interstitial shown", log.ToString ());
	}

	[Fact]
	public void TheSplashSetsUpTheAdsOnceAndLeavesForTheMenu ()
	{
		Made ().AddComponent<splash> ();
		foreach (string setUp in new [] { "YOUR_ADMOB_BANNER_ID", "Heyzap: started", "incentivized ad fetched", "video cached" })
			Assert.Contains (setUp, log.ToString ());
		// The interstitial is shown by 5.4 s, but the level changes only between 5.4 s and 5.6 s.
		Run (5.4f);
		Assert.Contains ("AdMob interstitial shown", log.ToString ());
		Assert.Equal ("Track2", Application.loadedLevelName);
		Run (0.2f);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		log.GetStringBuilder ().Clear ();
		// A second splash in the same test skips the Heyzap setup, because the once flag is
		// already cleared.
		Made ().AddComponent<splash> ();
		Assert.DoesNotContain ("Heyzap", log.ToString ());
	}

	[Fact]
	public void ABoughtBundleSkipsTheInterstitial ()
	{
		// With the bundle bought, the splash leaves for the menu without showing any interstitial.
		PlayerPrefs.SetString ("bundlePurchased", "true");
		Made ().AddComponent<splash> ();
		Run (6);
		Assert.DoesNotContain ("interstitial shown", log.ToString ());
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}
}
