/*
 * Reports the Level13 outcome to the level controller. Entering WinTrigger calls Won, entering
 * LostTrigger calls Loss, and Update calls Loss after the vehicle has stayed upside down for two
 * seconds. Awake must find the object named Level13 before any of these handlers run.
 */
using UnityEngine;
using EVP;

public class HitAndRun13 : MonoBehaviour {
	
	GameObject copInstantiation;
	copInstantiation copInstan;
	
	Level13 mainScript;
	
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
		

		mainScript = GameObject.Find("Level13").GetComponent<Level13>();
		
		
	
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

		

	}
	
	void Update () {

		
		if (!upDownBool && Vector3.Dot(transform.up, Vector3.down) > 0f)
		{
			
			upDown = Time.time;
			
			
			
			upDownBool = true;
			
		}
		
		if (upDownBool)
		{
			
			
			// Any frame in which the up axis points above the horizon ends the flip, so the next
			// flip restarts the two-second count from zero.
			if (Vector3.Dot(transform.up, Vector3.down) < 0f)
			{
				
				upDown = Time.time;
				
				upDownBool = false;
			}
			
			
			
			if (Time.time >= upDown + 2)
			{
				
				mainScript.Loss ();
				
			}
			
			
			
		}		
		
		
	}
	
	
}
