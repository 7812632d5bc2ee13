using UnityEngine;

// An opponent car's driving script: the race's scripts only look it up.
public class AI_Script : MonoBehaviour {
}
