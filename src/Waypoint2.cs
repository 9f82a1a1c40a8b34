/*
 * Moves this object through thirteen assigned waypoints. Start places it at wp1. Update snaps it
 * to the waypoint that matches wp every frame. Each time the aiplayer's MainBody enters the
 * trigger, wp rises by one.
 */
using UnityEngine;

public class Waypoint2 : MonoBehaviour {

	public Transform wp1 ;
	public Transform wp2 ;
	public Transform wp3 ;
	public Transform wp4 ;
	public Transform wp5 ;
	public Transform wp6 ;
	public Transform wp7 ;
	public Transform wp8 ;
	public Transform wp9 ;
	public Transform wp10 ;
	public Transform wp11 ;
	public Transform wp12 ;
	public Transform wp13 ;
	private int randomWP ;


	/// <summary>
	/// There is no wrap, so values past 13 leave the object at its last waypoint.
	/// </summary>
	public int wp ;

	void Start () {
		// Overrides any inspector value, so every run begins at wp1.
		wp = 1 ;
		transform.position = wp1.position ;

	}

	void Update () {

		// There is no branch for 1, because Start already placed the object at wp1.
		if (wp == 2) {
			transform.position = wp2.position ;
		}

		if (wp == 3) {
			transform.position = wp3.position ;
		}

		if (wp == 4) {
			transform.position = wp4.position ;
		}

		if (wp == 5) {
			transform.position = wp5.position ;
		}

		if (wp == 6) {
			transform.position = wp6.position ;
		}

		if (wp == 7) {
			transform.position = wp7.position ;
		}

		if (wp == 8) {
			transform.position = wp8.position ;
		}

		if (wp == 9) {
			transform.position = wp9.position ;
		}

		if (wp == 10) {
			transform.position = wp10.position ;
		}

		if (wp == 11) {
			transform.position = wp11.position ;
		}

		if (wp == 12) {
			transform.position = wp12.position ;
		}

		if (wp == 13) {
			transform.position = wp13.position ;
		}

	}

	void OnTriggerEnter (Collider other) {
		// Both checks are needed: the collider must be named MainBody and its root must be named
		// aiplayer.
		if (other.gameObject.name == "MainBody" && other.gameObject.transform.root.name == "aiplayer") {
			wp ++ ;
		}

	}


}
