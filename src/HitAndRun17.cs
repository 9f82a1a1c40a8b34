/*
 * Reports wins and losses from named triggers to the Level17 controller and also tracks how long
 * the vehicle stays upside down. Awake finds both copInstantiation and Level17 by name, so both
 * objects must be in the scene.
 */
using UnityEngine;
using EVP;

public class HitAndRun17 : MonoBehaviour {
	
	GameObject copInstantiation;
	copInstantiation copInstan;
	
	Level17 mainScript;
	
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

		mainScript = GameObject.Find("Level17").GetComponent<Level17>();
		
		
	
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

		
		// Timing starts on the first frame in which the car's up axis points below the horizontal.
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
			
			
			
			// While the loaded scene is named Level17 this branch never runs, so a flip alone
			// cannot lose the level there. The timer fields still update.
			if (Time.time >= upDown + 2 && Application.loadedLevelName != "Level17")
			{
				
				mainScript.Loss ();
				
			}
			
			
			
		}		
		
		
	}
	
	
}
