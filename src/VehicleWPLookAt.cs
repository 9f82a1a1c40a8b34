using UnityEngine;

public class VehicleWPLookAt : MonoBehaviour {

	public Transform  wPTrigger ;
	private GameObject trigger;

	void Start () {
		// Only these levels find the trigger by name. In other levels wPTrigger must be assigned
		// in the Inspector.
		if ( Application.loadedLevelName == "Level5" || Application.loadedLevelName == "Level10" || Application.loadedLevelName == "Level15" || Application.loadedLevelName == "Level20") {
			wPTrigger = GameObject.Find ("WP").transform.Find ("WPTrigger").gameObject.GetComponent <Transform>() ;
		}
		
	}

	// Update is called once per frame
	void Update () {

		// Steers only when this object sits under the "aiplayer" root.
		if (gameObject.transform.root.name == "aiplayer") {

			transform.LookAt (wPTrigger) ;

			// Local yaw reads back as 0–360, so aim is kept within 35° either side. Values from 35
			// to 180 clamp to 35, and above 180 to 325 clamp to 325.
			if (transform.localEulerAngles.y >= 35) {
				if (transform.localEulerAngles.y <= 180) {
					Vector3 rot = transform.localEulerAngles ;
					rot.y = 35 ;
					transform.localEulerAngles = rot ;
				}
			}

			if (transform.localEulerAngles.y > 180) {
				if (transform.localEulerAngles.y <= 325) {
					Vector3 rot = transform.localEulerAngles ;
					rot.y = 325 ;
					transform.localEulerAngles = rot ;
				}
			}

		}
	


	}



}
