/*
 * Ends the Level16 run on any of three events: a collision with an object tagged traffic, entering
 * LostTrigger, or two seconds spent upside down. Entering WinTrigger calls Won instead. Every one
 * of these goes through the controller that Awake finds by the name Level16.
 */
using UnityEngine;
using EVP;

public class HitAndRun16 : MonoBehaviour {
	
	GameObject copInstantiation;
	copInstantiation copInstan;
	
	Level16 mainScript;
	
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
	
	public bool slowMotionON;
		
	ParticleSystem sparkParticle;

	public GameObject sparkOject;

	float upDown;

	void Awake()
	{
		

		mainScript = GameObject.Find("Level16").GetComponent<Level16>();
		
		
	
	}

	// Use this for initialization
	void Start () {
		
		pauseGame = GameObject.Find("myplayer").GetComponent<RigidbodyPause>();
		
		copSpawn = GameObject.Find("SpawnCop");
		
		currentPos = transform.position;
	}




	void OnCollisionEnter(Collision collision) {
		
	
		// Any collider whose object is tagged traffic counts, whatever the speed or angle of the
		// impact.
		if ( collision.gameObject.tag == "traffic"){
			
			
			mainScript.Loss();
		}
	}

	void OnTriggerEnter(Collider other) {

			

		if (other.gameObject.name == "WinTrigger"){
			
			
			
			mainScript.Won();
		}

		if (other.gameObject.name == "LostTrigger"){
			
			
			
			mainScript.Loss();
		}

		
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
			
			
			
			// If the car flips at 8 s and never recovers, Loss runs from 10 s on, every frame.
			if (Time.time >= upDown + 2)
			{
				
				mainScript.Loss ();
				
			}
			
			
			
		}		
		
		
	}
	
	
}
