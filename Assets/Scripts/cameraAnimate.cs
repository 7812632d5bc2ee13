/*
 * Runs the camera intro before a race. Awake turns on only the car rig named in PlayerPrefs,
 * freezes its body and collects the AI scripts. Start sets the clip speeds for the loaded track,
 * plays its first clip and schedules the fader and the stop of that clip. The later clip methods
 * each play a track-specific clip and then schedule thirdAnimationCompleted, which turns the fader
 * on. Pressing Space calls skipDemo, which sets the shared skip flag, shows the gui and pickups,
 * and shuts off the fader and this object.
 */
using UnityEngine;

[System.Serializable]
public class cameraAnimate : MonoBehaviour
{
	/// <summary>
	/// Reference to the GameObjects
	/// </summary>
	public GameObject fader;
	public GameObject mainCam;
	/// <summary>
	/// Static, so it is shared by every instance. Awake resets it to false so that a skip from an
	/// earlier load doesn't carry over. turnShaderOn reads it.
	/// </summary>
	[System.NonSerialized]
	public static bool skip;
	public GameObject control1;
	public GameObject control2;
	public GameObject control3;
	public GameObject mainCamorange;
	public GameObject mainCamblue;
	public GameObject mainCamyellow;
	public GameObject gui;
	private Transform player;
	public GameObject[] OpponentCars;
	public GameObject[] OpponentCars2;
	public AI_Script[] AIScript;
	public AI_Script1[] AIScript1;
	public GameObject pickups;
	public GameObject skipbtn;
	public AdsManager manager;
	/// <summary>
	/// Function to Awake everything
	/// </summary>
	public virtual void Awake ()
	{
		skip = false;
		Time.timeScale = 1f;
		// Only the first key whose value is exactly "True" is used. If none match, all three rigs
		// keep their scene state. The chosen rig's body is frozen with FreezeAll.
		if (PlayerPrefs.GetString ("orangeCarControl") == "True")
		{
			control1.SetActive (true);
			control1.transform.GetChild (1).GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
			control2.SetActive (false);
			control3.SetActive (false);
		}
		else if (PlayerPrefs.GetString ("blueCarControl") == "True")
		{
			control2.SetActive (true);
			control2.transform.GetChild (1).GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
			control1.SetActive (false);
			control3.SetActive (false);
		}
		else if (PlayerPrefs.GetString ("yellowCarControl") == "True")
		{
			control3.SetActive (true);
			// The yellow rig takes its Rigidbody from child 0, while the other two rigs use child
			// 1.
			control3.transform.GetChild (0).GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
			control1.SetActive (false);
			control2.SetActive (false);
		}
		// This runs after the rig switch, so the tag search can find an object inside the rig that
		// was just activated. Inactive objects are not returned.
		player = GameObject.FindGameObjectWithTag ("playerControl").transform;
		// AIScript is filled by index, so it must hold at least as many slots as OpponentCars. The
		// same holds for AIScript1 and OpponentCars2.
		for (int i = 0; (i < OpponentCars.Length); i++)
		{
			AIScript [i] = OpponentCars [i].GetComponent<AI_Script> ();
		}
		for (int i = 0; (i < OpponentCars2.Length); i++)
		{
			AIScript1 [i] = OpponentCars2 [i].GetComponent<AI_Script1> ();
		}
		manager = AdsManager.SharedObject ();
	}
	public virtual void Start ()
	{
		// Speed scales playback. For example, at 0.5 a 2-second clip takes 4 seconds.
		if (Application.loadedLevelName == "Track1")
		{
			transform.animation ["camera3"].speed = 1.0f;
			transform.animation ["camera4"].speed = 0.5f;
			transform.animation ["camera5"].speed = 0.5f;
			animation.Play ("camera3", PlayMode.StopAll);
		}
		else if (Application.loadedLevelName == "Track2")
		{
			transform.animation ["track2CamAnim1"].speed = 0.5f;
			transform.animation ["track2CamAnim2"].speed = 0.5f;
			transform.animation ["track2CamAnim3"].speed = 0.8f;
			animation.Play ("track2CamAnim1", PlayMode.StopAll);
		}
		else if (Application.loadedLevelName == "Track3")
		{
			transform.animation ["track3CamAnim1"].speed = 0.5f;
			transform.animation ["track3CamAnim2"].speed = 0.4f;
			transform.animation ["track3CamAnim3"].speed = 0.6f;
			animation.Play ("track3CamAnim1", PlayMode.StopAll);
		}
		// Both delays are fixed and do not depend on clip length. The fader comes on at 4 seconds
		// unless skipped, and the first clip is stopped at 5 seconds.
		Invoke ("turnShaderOn", 4);
		Invoke ("firstAnimCompleted", 5.0f);
		manager.HideAdmobInterstitial ();
		manager.HideBanner ();
	}
	/// <summary>
	/// Function to stop the first animation
	/// </summary>
	public virtual void firstAnimCompleted ()
	{
		if (Application.loadedLevelName == "Track1")
			animation.Stop ("camera3");
		else if (Application.loadedLevelName == "Track2")
			animation.Stop ("track2CamAnim1");
		else if (Application.loadedLevelName == "Track3")
			animation.Stop ("track3CamAnim1");
	}
	public virtual void turnShaderOn ()
	{
		if (!skip)
			fader.SetActive (true);
	}
	public virtual void Update ()
	{
		if (Input.GetKey (KeyCode.Space))
			skipDemo ();
	}
	public virtual void playCamera4 ()
	{
		if (Application.loadedLevelName == "Track1")
			animation.Play ("camera4", PlayMode.StopAll);
		else if (Application.loadedLevelName == "Track2")
			animation.Play ("track2CamAnim2", PlayMode.StopAll);
		else if (Application.loadedLevelName == "Track3")
			animation.Play ("track3CamAnim2", PlayMode.StopAll);
		// The fader comes on 3.25 seconds after this clip starts.
		Invoke ("thirdAnimationCompleted", 3.25f);
	}
	public virtual void playCamera2 ()
	{
		if (Application.loadedLevelName == "Track1")
			animation.Play ("camera2", PlayMode.StopAll);
		else if (Application.loadedLevelName == "Track2")
			animation.Play ("track2CamAnim4", PlayMode.StopAll);
		else if (Application.loadedLevelName == "Track3")
			animation.Play ("track3CamAnim4", PlayMode.StopAll);
		Invoke ("thirdAnimationCompleted", 2.25f);
	}
	public virtual void playCamera5 ()
	{
		if (Application.loadedLevelName == "Track1")
			animation.Play ("camera5", PlayMode.StopAll);
		else if (Application.loadedLevelName == "Track2")
			animation.Play ("track2CamAnim3", PlayMode.StopAll);
		else if (Application.loadedLevelName == "Track3")
			animation.Play ("track3CamAnim3", PlayMode.StopAll);
		Invoke ("thirdAnimationCompleted", 2.25f);
	}
	/// <summary>
	/// Function to turn the fader on
	/// </summary>
	public virtual void thirdAnimationCompleted ()
	{
		fader.SetActive (true);
	}
	/// <summary>
	/// Function to skip the entire demo
	/// </summary>
	public virtual void skipDemo ()
	{
		skip = true;
		CarControl.skip = true;
		gui.SetActive (true);
		pickups.SetActive (true);
		fader.SetActive (false);
		fader.GetComponent<faderScreen> ().enabled = false;
		fader.GetComponent<GUITexture> ().enabled = false;
		// Deactivating the object also stops Update, so pressing Space again has no effect.
		gameObject.SetActive (false);
		enabled = false;
		skipbtn.SetActive (false);
	}
}
