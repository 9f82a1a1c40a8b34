/*
 * Routes the Level18 vehicle's trigger entries to the level controller. WinTrigger and LostTrigger
 * call Won and Loss, while Pos1Trigger and Pos2Trigger store the last checkpoint reached. Update
 * calls Loss after two unbroken seconds upside down. Awake looks up copInstantiation and Level18
 * by name before Start finds myplayer and SpawnCop.
 */
using UnityEngine;
using EVP;

public class HitAndRun18 : MonoBehaviour {
	
	GameObject copInstantiation;
	copInstantiation copInstan;
	
	Level18 mainScript;
	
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
		
		copInstan = GameObject.Find ("copInstantiation").GetComponent<copInstantiation>();

		mainScript = GameObject.Find("Level18").GetComponent<Level18>();
		
		
	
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

		
	

		if (other.gameObject.name == "WinTrigger"){
			
			
			
			mainScript.Won();
		}

		if (other.gameObject.name == "LostTrigger"){
			
			
			mainScript.Loss();
		}

		if (other.gameObject.name == "Pos1Trigger") {
				
			// PlayerPrefs keeps Level18Pos between sessions. Each entry overwrites it, so it holds
			// the most recent of 1 or 2.
			PlayerPrefs.SetInt("Level18Pos", 1);
		}

		if (other.gameObject.name == "Pos2Trigger"){

			PlayerPrefs.SetInt("Level18Pos", 2);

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
			
			
			
			// upDown is reset whenever the car rights itself, so only an unbroken two-second flip,
			// such as 4 s to 6 s, reaches Loss.
			if (Time.time >= upDown + 2)
			{
				
				mainScript.Loss ();
				
			}
			
			
			
		}		
		
		
	}
	
	
}
