/*
 * Passes the player's trigger contacts to the Level12 controller. The win and loss triggers call
 * Won and Loss. Two pick-up zones and one drop zone turn PickBtn, PickBtn2 and DropBtn on when
 * entered and off when left. Pos1Trigger stores a checkpoint. Separately, Update ends the run
 * after two seconds upside down.
 */
using UnityEngine;
using EVP;

public class HitAndRun12 : MonoBehaviour {
	
	GameObject copInstantiation;
	copInstantiation copInstan;
	
	Level12 mainScript;
	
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

		mainScript = GameObject.Find("Level12").GetComponent<Level12>();
		
		
	
	}

	// Use this for initialization
	void Start () {
		
		pauseGame = GameObject.Find("myplayer").GetComponent<RigidbodyPause>();
		
		copSpawn = GameObject.Find("SpawnCop");
		
		currentPos = transform.position;
	}


	void OnTriggerExit(Collider other) {

		// Each pick-up zone hides its own button on leaving it.
		if (other.gameObject.name == "PickTrigger") {
				
			
			mainScript.PickBtn.SetActive(false);

		}

		// The name must match exactly, including the space and the bracketed suffix, so a renamed
		// zone stops toggling its button without any error.
		if (other.gameObject.name == "PickTrigger (1)") {
			mainScript.PickBtn2.SetActive(false);
		}

		if (other.gameObject.name == "DropTrigger") {

			mainScript.DropBtn.SetActive(false);


		}
	}
	void OnTriggerEnter(Collider other) {
		
	

		if (other.gameObject.name == "WinTrigger"){
			
			
			
			mainScript.Won();
		}

		if (other.gameObject.name == "LostTrigger"){
			
			
			
			mainScript.Loss();
		}

		if (other.gameObject.name == "PickTrigger") {
			
			mainScript.PickBtn.SetActive(true);
		}

		if (other.gameObject.name == "PickTrigger (1)") {
			
			mainScript.PickBtn2.SetActive(true);
		}

		if (other.gameObject.name == "DropTrigger") {

			mainScript.DropBtn.SetActive(true);

		}

		if (other.gameObject.name == "Pos1Trigger") {
				
			// In this level only position 1 is written, and the key stays in PlayerPrefs between
			// sessions.
			PlayerPrefs.SetInt("Level12Pos", 1);
		}

	}
	
	void OnCollisionEnter(Collision collision)
	{
		
		
		
		
		
		
	}
	
	void OnCollisionStay(Collision collision)
	{
		
		
		
		
	}


	
	void Update () {

		
		// A positive dot of the up axis with world down means the car has rolled past 90 degrees.
		// The first such frame stamps the start time.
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
			
			
			
			// For example, a car upside down from 5 s gets Loss at 7 s and on every later frame
			// until it is righted.
			if (Time.time >= upDown + 2)
			{
				
				mainScript.Loss ();
				
			}
			
			
			
		}		
		
		
	}
	
	
}
