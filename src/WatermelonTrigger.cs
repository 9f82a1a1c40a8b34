/*
 * Calls Loss on the Level13 component when a collider named "LostTrigger1" enters this trigger.
 */
using UnityEngine;

public class WatermelonTrigger : MonoBehaviour {

	private Level13 mainScript;

	// Use this for initialization
	void Start () {

		// Looked up once at start, so an object named "Level13" with that component must already
		// exist.
		mainScript = GameObject.Find ("Level13").GetComponent <Level13> ();

	}
	void OnTriggerEnter (Collider other) {

		if (other.gameObject.name == "LostTrigger1") {

			mainScript.Loss () ;

		}
	}


}
