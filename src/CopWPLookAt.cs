/*
 * Turns a cop car's wheel toward the player: in the listed levels Start finds the player's
 * transform and the cop spawner, and each frame a wheel under a cop root faces the player with its
 * local yaw held within 45 degrees either side. When the front-right wheel of copCar is over 150
 * units away, it asks the spawner for one new cop and destroys its whole car.
 */
using UnityEngine;

public class CopWPLookAt : MonoBehaviour {

	public Transform wPTrigger;
	private copInstantiation copInstan;
	private GameObject trigger;
	private bool onetime = false;
	void Start () {

		if(Application.loadedLevelName == "Level1" || Application.loadedLevelName == "Level3" || Application.loadedLevelName == "Level4"
		   || Application.loadedLevelName == "Level5" || Application.loadedLevelName == "Level6" || Application.loadedLevelName == "Level7"
		   || Application.loadedLevelName == "Level8" || Application.loadedLevelName == "Level11" || Application.loadedLevelName == "Level12")
		{
			wPTrigger = GameObject.Find("myplayer").GetComponent<Transform>();  //used Transform instead of GameObject
			copInstan = GameObject.Find("copInstantiation").GetComponent<copInstantiation>();
		}
	}

	void Update () {
		if(gameObject.transform.root.name == "copCar" || gameObject.transform.root.name == "Cop_1" || gameObject.transform.root.name == "Cop_2")
		{
			transform.LookAt(wPTrigger);
			// Only this one named wheel runs the check, so each car requests at most one
			// replacement.
			if(Vector3.Distance(wPTrigger.position,transform.position)>150 && gameObject.transform.root.name=="copCar" && gameObject.name == "CC_ME_Wheel_FR (1)")
			{
				if(!onetime)
				{
					// Destroy takes effect after the current update loop, so the flag keeps this
					// component from spawning twice before then.
					onetime = true;
					copInstan.spawnCop();
				}
				Destroy(transform.root.gameObject);
			}
			// Yaw between 45 and 180 is held at 45, and above 180 up to 315 at 315 (that is -45).
			if(transform.localEulerAngles.y>=45 && transform.localEulerAngles.y<=180)
			{
				Vector3 tempVector45 = transform.localEulerAngles;
				tempVector45.y = 45;
				transform.localEulerAngles = tempVector45;
			}
			if(transform.localEulerAngles.y>180 && transform.localEulerAngles.y<=315)
			{
				Vector3 tempVector315 = transform.localEulerAngles;
				tempVector315.y = 315;
				transform.localEulerAngles = tempVector315;
			}
		}
	}
}
