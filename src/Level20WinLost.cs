/*
 * Finish trigger: a collider under root "myplayer" calls Won, and one under "aiplayer" calls Loss.
 */
using UnityEngine;

public class Level20WinLost : MonoBehaviour {

	public Level20 level20;

	void Start () {
	
	}

	void OnTriggerEnter(Collider other){

		if (other.gameObject.transform.root.name == "myplayer") {
		
			level20.Won ();
		}else if (other.gameObject.transform.root.name == "aiplayer") {
			
			level20.Loss ();
		}

	}
}
