/*
 * Counts a static timer down from 10 every frame and raises the brightness of two lens flares in
 * three steps as it falls.
 */
using UnityEngine;

	public class flares : MonoBehaviour {

		public static float timer=10;
		public GameObject flarer;
		public GameObject flarel;


		void Start () {

			// The timer is static, so Start resets it for every instance that starts.
			timer=10;
		}

		void Update () {
			
			timer-=Time.deltaTime;
			
			if(timer<=10 && timer>8)
			
			{
				
				flarer.GetComponent<LensFlare>().brightness=0.5f;
				flarel.GetComponent<LensFlare>().brightness=0.5f;
				
			}
			
			else if(timer<=8 && timer>5){
				flarer.GetComponent<LensFlare>().brightness=0.55f;
				flarel.GetComponent<LensFlare>().brightness=0.55f;
			}
			
			else  if(timer<=5){
				flarer.GetComponent<LensFlare>().brightness=0.89f;
				flarel.GetComponent<LensFlare>().brightness=0.89f;
			}		
		}
	}
