/*
 * Moves the object forward forwardSpeed units per frame in local space. Unless the object is named
 * "Cloud", it also eases its roll toward a random angle within ±20°.
 */
using UnityEngine;

public class TrainLookAt : MonoBehaviour {

	public float forwardSpeed = 0.5f ;
	private bool go = true ;

	void Update () {
	
		transform.Translate (Vector3.forward * forwardSpeed, Space.Self) ;


		if (gameObject.name != "Cloud") {

			// A fresh random angle is drawn every frame, so the roll jitters instead of settling.
			Quaternion rot = Quaternion.Euler (0f, 0f, Random.Range (-20f, 20f)) ;
			transform.rotation = Quaternion.Slerp (transform.rotation, rot, Time.deltaTime * 2f) ;

		}




	}



}
