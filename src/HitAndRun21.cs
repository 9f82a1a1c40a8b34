/*
 * Calls Loss on the Level21 controller when the vehicle hits an object tagged traffic, enters
 * LostTrigger, or stays upside down for two seconds. It calls Won on entering WinTrigger. Awake
 * finds the controller by name.
 */
using UnityEngine;
using EVP;

public class HitAndRun21 : MonoBehaviour {
	
	GameObject copInstantiation;
	copInstantiation copInstan;
	
	Level21 mainScript;
	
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
		
		mainScript = GameObject.Find("Level21").GetComponent<Level21>();
		
		
	
	}

	// Use this for initialization
	void Start () {
		
		pauseGame = GameObject.Find("myplayer").GetComponent<RigidbodyPause>();
		
		copSpawn = GameObject.Find("SpawnCop");
		
		currentPos = transform.position;
	}




	void OnCollisionEnter(Collision collision) {
		
	
		// This fires on the first contact frame of each collision, so one crash calls Loss from
		// here only once.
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
			
			
			
			// If the car flips at 12 s and is never righted, Loss is called at 14 s and on every
			// frame after.
			if (Time.time >= upDown + 2)
			{
				
				mainScript.Loss ();
				
			}
			
			
			
		}		
		
		
	}
	
	
}
