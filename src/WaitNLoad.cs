/*
 * Waits one second after the object starts, then loads the "Scene1Splash" scene from a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WaitNLoad : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine ("DelayNewSceneLoad");



	}

	IEnumerator DelayNewSceneLoad () {
		
		// WaitForSeconds uses scaled time, so a time scale of 0 holds the load indefinitely.
		yield return new WaitForSeconds (1);

		Application.LoadLevel ("Scene1Splash");
	}



}
