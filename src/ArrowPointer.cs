/*
 * Turns this object every frame to face the winning point.
 */
using UnityEngine;

public class ArrowPointer : MonoBehaviour {
	public Transform winningPoint;
	void Start () {
	
	}
	
	void Update () {
		transform.LookAt (winningPoint);

	}
}
