// The start: plays the engine's part for the game's scripts. It makes each level's objects as its
// scene would, steps frames of 0.05 s and presses what a player presses.
// Arguments: the track (Track1), the car colour (orange) and the store item to buy (none).
using System;
using System.Linq;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Objects start active, so passing false deactivates the new object at once. Scripts added to
	/// an inactive object get neither Awake nor OnEnable until it is activated.
	/// </summary>
	static GameObject Make (string name, bool active = true)
	{
		GameObject made = new GameObject (name);
		made.SetActive (active);
		return made;
	}

	static string On (GameObject o) => o.name + (o.activeSelf ? " on" : " off");

	// Steps frames for the seconds given, printing the state every half second.
	static void Run (float seconds, Func<string> state)
	{
		// Frames are counted from Time.time, which keeps growing across calls. Run (6, state)
		// steps 120 frames and prints 12 lines, one per 10 frames.
		for (int frame = 1; frame <= seconds * 20; frame++)
		{
			Engine.Step (0.05f);
			if (frame % 10 == 0)
				Console.WriteLine ($"  {Time.time:0.0} s: {state ()}");
		}
	}

	static void Main (string [] args)
	{
		// With no arguments the run is Track1 with the orange car and no purchase, since item
		// stays null.
		string track = args.Length > 0 ? args [0] : "Track1", colour = args.Length > 1 ? args [1] : "orange", item = args.Length > 2 ? args [2] : null;

		Console.WriteLine ("== splash");
		// Loading first deactivates and drops the current objects, so the splash object is made
		// after the call. The loop polls until the splash scripts switch to MainMenu, giving up at
		// 10 s of game time.
		Application.LoadLevelAsync ("splash");
		Make ("splash").AddComponent<splash> ();
		while (Application.loadedLevelName != "MainMenu" && Time.time < 10)
			Run (0.5f, () => "level " + Application.loadedLevelName);

		Console.WriteLine ("== MainMenu");
		GameObject menu = Make ("menu");
		menu.AddComponent<adsShow> ();
		menu.AddComponent<inAppMenu> ();
		menu.AddComponent<rewardedVideo> ();
		// One frame lets the menu scripts' Start run before any button is pressed, as in a scene.
		Engine.Step (0.05f);
		if (item != null)
			menu.GetComponent<inAppMenu> ().InappFtn (item);
		menu.GetComponent<rewardedVideo> ().rewardedVideoFtn ();
		menu.GetComponent<adsShow> ().callUnityAds ();
		menu.GetComponent<adsShow> ().AdmobInterstital ();
		Engine.Step (0.05f);
		Console.WriteLine ("  cash " + PlayerPrefs.GetInt ("cashEarned"));

		Console.WriteLine ("== " + track + ", " + colour + " car");
		// The key is the colour plus "CarControl", so "blue" sets blueCarControl. The tests show
		// the race keeps only the flagged car active.
		PlayerPrefs.SetString (colour + "CarControl", "True");
		// Loading the track deactivates and drops the menu objects before the race objects are
		// made.
		Application.LoadLevelAsync (track);
		string [] colours = { "orange", "blue", "yellow" };
		GameObject [] cars = colours.Select (c => Make (c + " car")).ToArray ();
		// cameraAnimate freezes child 1 of the orange and blue cars, child 0 of the yellow one.
		Rigidbody [] bodies = new Rigidbody [3];
		for (int car = 0; car < 3; car++)
		{
			cars [car].tag = "playerControl";
			for (int child = 0; child < 2; child++)
			{
				GameObject part = Make (colours [car] + " part " + child);
				part.transform.parent = cars [car].transform;
				// Only the child that cameraAnimate freezes gets a Rigidbody, so bodies [car] is
				// the one whose constraints the state line reports. For yellow (car 2) that is
				// child 0; for the others it is child 1.
				if (child == (car == 2 ? 0 : 1))
					bodies [car] = part.AddComponent<Rigidbody> ();
			}
		}
		GameObject fader = Make ("fader", false), gui = Make ("gui", false), pickups = Make ("pickups", false), skip = Make ("skip button"), camera = Make ("camera", false);
		fader.AddComponent<faderScreen> ();
		fader.AddComponent<GUITexture> ();
		Animation clips = camera.AddComponent<Animation> ();
		cameraAnimate intro = camera.AddComponent<cameraAnimate> ();
		intro.control1 = cars [0];
		intro.control2 = cars [1];
		intro.control3 = cars [2];
		intro.fader = fader;
		intro.gui = gui;
		intro.pickups = pickups;
		intro.skipbtn = skip;
		intro.OpponentCars = new [] { Make ("opponent 1") };
		intro.OpponentCars [0].AddComponent<AI_Script> ();
		intro.OpponentCars2 = new [] { Make ("opponent 2") };
		intro.OpponentCars2 [0].AddComponent<AI_Script1> ();
		// Empty one-slot arrays; the tests show cameraAnimate fills them with the opponents'
		// scripts.
		intro.AIScript = new AI_Script [1];
		intro.AIScript1 = new AI_Script1 [1];
		flares headlights = Make ("headlights").AddComponent<flares> ();
		LensFlare right = (headlights.flarer = Make ("right flare")).AddComponent<LensFlare> ();
		LensFlare left = (headlights.flarel = Make ("left flare")).AddComponent<LensFlare> ();
		Make ("player").tag = "Player";
		Make ("ramp").AddComponent<rampPosition> ();
		camera.SetActive (true);

		Func<string> state = () => "clip " + string.Join (",", clips.Cast<AnimationState> ().Where (s => s.enabled).Select (s => s.name).DefaultIfEmpty ("none"))
			+ ", " + On (fader) + ", " + string.Join (", ", cars.Select ((c, i) => On (c) + (bodies [i].constraints == RigidbodyConstraints.FreezeAll ? " frozen" : "")))
			+ ", flares " + right.brightness + " " + left.brightness;
		Run (6, state);
		Console.WriteLine ("  playCamera4, as the first clip's animation event does");
		// Nothing raises animation events here, so the call the first clip's event makes is done
		// by hand.
		intro.playCamera4 ();
		Run (1, state);
		Console.WriteLine ("  Space held");
		// The key stays held for every later frame; one frame is enough for the skip.
		Input.held.Add (KeyCode.Space);
		Engine.Step (0.05f);
		Console.WriteLine ($"  {On (gui)}, {On (pickups)}, {On (fader)}, {On (camera)}, {On (skip)}, CarControl.skip {CarControl.skip}");
		// Watches whether the fader comes back on after the skip; the tests expect it to stay off.
		Run (4, () => On (fader));
	}
}
