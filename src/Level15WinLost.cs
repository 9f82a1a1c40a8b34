/*
 * Ends Level15 when a car root enters this trigger: myplayer wins and aiplayer loses.
 */
using UnityEngine;

public class Level15WinLost : MonoBehaviour {
	public Level15 level15;

	void Start () {
	
	}
	
	void OnTriggerEnter ( Collider other)  {
		if (other.gameObject.transform.root.name == "myplayer") {
			level15.Won();
		}
		else if (other.gameObject.transform.root.name == "aiplayer") {
			level15.Loss();
		}
	}
}
