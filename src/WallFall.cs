/*
 * Silences the AudioSource at start, then plays the clip once each time a collider named "Trigger1
 * (4)" enters.
 */
using UnityEngine;

public class WallFall : MonoBehaviour {

	public AudioClip sound ;

	// Use this for initialization
	void Start () {
		GetComponent <AudioSource > ().Stop () ;

	}

	void OnTriggerEnter (Collider other) {
		if (other.gameObject.name == "Trigger1 (4)") {
			GetComponent <AudioSource> ().PlayOneShot (sound) ;
		}
	}

	


}
