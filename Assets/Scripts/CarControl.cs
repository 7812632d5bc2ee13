using UnityEngine;

// The player car's script: the race's scripts only set its skip flag.
public class CarControl : MonoBehaviour {

	public static bool skip;
}
