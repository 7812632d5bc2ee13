using UnityEngine;

// The fader's script: the race's scripts only turn it off.
public class faderScreen : MonoBehaviour {
}
