/*
 * On Start, finds the Player-tagged object and records the x positions 0.15 units to the left and
 * right of this object.
 */
using UnityEngine;


public class rampPosition : MonoBehaviour {
	private GameObject player;
	private float pos;
	private float rightPos;
	private bool movePlayer;
	private GameObject target_obj;
	

	void Start () {

		player= GameObject.FindWithTag("Player");
		pos=transform.position.x - 0.15f;
		rightPos=transform.position.x + 0.15f;
		movePlayer=false;

	}
	
	void Update () {
		
	}
	

}
