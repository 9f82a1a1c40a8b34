/*
 * Turns trigger contacts into Level11 game events. WinTrigger and LostTrigger call Won and Loss.
 * PickTrigger shows the controller's PickBtn while the vehicle is inside and hides it on exit.
 * Pos1Trigger and Pos2Trigger save a checkpoint number. Update also calls Loss once the vehicle
 * has been upside down for two seconds. Awake looks up copInstantiation and Level11 by name, so
 * both must exist when this component wakes.
 */
using UnityEngine;
using EVP;

public class HitAndRun11 : MonoBehaviour {
	
	GameObject copInstantiation;
	copInstantiation copInstan;
	
	Level11 mainScript;
	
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

		mainScript = GameObject.Find("Level11").GetComponent<Level11>();
		
		
	
	}

	// Use this for initialization
	void Start () {
		
		pauseGame = GameObject.Find("myplayer").GetComponent<RigidbodyPause>();
		
		copSpawn = GameObject.Find("SpawnCop");
		
		currentPos = transform.position;
	}


	void OnTriggerExit(Collider other) {

		if (other.gameObject.name == "PickTrigger") {
				
			
			mainScript.PickBtn.SetActive(false);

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

		if (other.gameObject.name == "Pos1Trigger") {
				
			// The last position trigger entered wins, and the value stays in PlayerPrefs under
			// Level11Pos across sessions.
			PlayerPrefs.SetInt("Level11Pos", 1);
		}

		if (other.gameObject.name == "Pos2Trigger"){

			PlayerPrefs.SetInt("Level11Pos", 2);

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
			
			
			
			// This runs after the reset above, so righting the car in the frame the limit is
			// reached sets upDown to now and avoids the loss.
			if (Time.time >= upDown + 2)
			{
				
				mainScript.Loss ();
				
			}
			
			
			
		}		
		
		
	}
	
	
}
