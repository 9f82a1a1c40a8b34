/*
 * Calls Loss on the Level15 controller for the object named myplayer when it enters LostTrigger or
 * stays upside down for two seconds. Other objects carrying this script only run the flip timer.
 * Awake caches the controller before the first Update.
 */
using UnityEngine;
using EVP;
using UnityEngine.UI;

public class HitAndRun15 : MonoBehaviour {
	
	GameObject copInstantiation;
	copInstantiation copInstan;
	
	Level15 mainScript;
	
	float time1;
	
	public RigidbodyPause pauseGame;
	
	public GameObject uiDisableBtn;
	VehicleRandomInput VRI1;
	VehicleRandomInput VRI2;
	
	bool oneTime;
	bool multiTime;
	
	bool upDownBool;
	
	public GameObject copSpawn;
	
	Vector3 currentPos;
	
	bool slowMotionON;
		
	ParticleSystem sparkParticle;

	public GameObject sparkOject;

	float upDown;

	Image DamageBar;

	float newTimeScale;

	float slowFactor = 30f;

	string DamagePPFloat;

	void Awake()
	{
		
		mainScript = GameObject.Find("Level15").GetComponent<Level15>();
		
		
	
	}

	// Use this for initialization
	void Start () {
		
		pauseGame = GameObject.Find("myplayer").GetComponent<RigidbodyPause>();
		
		copSpawn = GameObject.Find("SpawnCop");
		
		currentPos = transform.position;
	}


	void OnTriggerExit(Collider other) {
		
		
	}
	void OnTriggerEnter(Collider other) {

		// Both names must match, the trigger's and this object's, so copies of this script on
		// other vehicles ignore LostTrigger.
		if (other.gameObject.name == "LostTrigger" 
		    && gameObject.name == "myplayer"){


			mainScript.Loss ();
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{





	}
	
	void OnCollisionStay(Collision collision)
	{


		
	}

    

    

	void Update () {


		if (!upDownBool && Vector3.Dot(transform.up, Vector3.down) > 0f)

		{

			upDown = Time.time;



			upDownBool = true;

		}

		if (upDownBool)

		{


			if (Vector3.Dot(transform.up, Vector3.down) < 0f)

			{

				upDown = Time.time;

				upDownBool = false;

			}



			// For example, a car turned over at 20 s triggers Loss from 22 s on, unless its up
			// axis turns skyward first. The name test keeps this to the player.
			if (Time.time >= upDown + 2 && gameObject.name == "myplayer")

			{

				mainScript.Loss ();

			}



		}
		
		
	}
	

}
