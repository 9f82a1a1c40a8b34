/*
 * Moves this object through nine waypoints. Start places it at wp1, and Update snaps it to the
 * waypoint that matches wp. Trigger entries from the aiplayer's MainBody advance wp, and in
 * Level11 so does any collider named "ColliderMesh".
 */
using UnityEngine;

public class WaypointLevel3 : MonoBehaviour {

	public Transform wp1 ;
	public Transform wp2 ;
	public Transform wp3 ;
	public Transform wp4 ;
	public Transform wp5 ;
	public Transform wp6 ;
	public Transform wp7 ;
	public Transform wp8 ;
	public Transform wp9 ;
	private int randomWP ;


	/// <summary>
	/// Values above 9 match no branch, so the object stays at wp9.
	/// </summary>
	public int wp ;

	void Start () {
		// Resets any inspector value so that the run begins at wp1.
		wp = 1 ;
		transform.position = wp1.position ;

	}

	void Update () {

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



	}

	void OnTriggerEnter (Collider other) {
		// The collider must be named MainBody and its root must be named aiplayer.
		if (other.gameObject.name == "MainBody" && other.gameObject.transform.root.name == "aiplayer") {
			wp ++ ;
		}

		// A collider cannot have both names, so one entry advances wp at most once.
		if (Application.loadedLevelName == "Level11" && other.gameObject.name == "ColliderMesh") {
			wp ++ ;
		}

	}




}
