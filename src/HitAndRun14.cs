/*
 * Passes the vehicle's trigger hits to the Level14 controller as wins and losses and records which
 * of two position triggers was entered last. It also calls Loss once the vehicle has been upside
 * down for two seconds. Awake looks up both the copInstantiation and Level14 objects by name.
 */
using UnityEngine;
using EVP;

public class HitAndRun14 : MonoBehaviour {
	
	GameObject copInstantiation;
	copInstantiation copInstan;
	
	Level14 mainScript;
	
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

		mainScript = GameObject.Find("Level14").GetComponent<Level14>();
		
		
	
	}

	// Use this for initialization
	void Start () {
		
		pauseGame = GameObject.Find("myplayer").GetComponent<RigidbodyPause>();
		
		copSpawn = GameObject.Find("SpawnCop");
		
		currentPos = transform.position;
	}




	void OnTriggerEnter(Collider other) {
		
	

		if (other.gameObject.name == "WinTrigger"){
			
			
			
			mainScript.Won();
		}

		if (other.gameObject.name == "LostTrigger"){
			
			
			
			mainScript.Loss();
		}

		if (other.gameObject.name == "Pos1Trigger") {
				
			// The value is stored in PlayerPrefs under Level14Pos, so it outlives the scene.
			// Entering Pos2Trigger later overwrites it with 2.
			PlayerPrefs.SetInt("Level14Pos", 1);
		}

		if (other.gameObject.name == "Pos2Trigger"){

			PlayerPrefs.SetInt("Level14Pos", 2);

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
			
			
			
			// If the car flips at 3 s and never recovers, this condition holds from 5 s on and
			// Loss is called every frame.
			if (Time.time >= upDown + 2)
			{
				
				mainScript.Loss ();
				
			}
			
			
			
		}		
		
		
	}
	
	
}
