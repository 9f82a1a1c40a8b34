/*
 * Reports the Level2 outcome. Entering WinTrigger calls Won and entering LostTrigger calls Loss on
 * the controller that Awake finds by name. Update calls Loss once the vehicle has been upside down
 * for two seconds without recovering.
 */
using UnityEngine;
using EVP;

public class HitAndRun2 : MonoBehaviour {
	
	GameObject copInstantiation;
	copInstantiation copInstan;
	
	Level2 mainScript;
	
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

		mainScript = GameObject.Find("Level2").GetComponent<Level2>();
		
		
	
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

	}
	
	void OnCollisionEnter(Collision collision)
	{
		
		
		
		
		
		
	}
	
	void OnCollisionStay(Collision collision)
	{
		
		
		
		
	}


	
	void Update () {

		
		// Past 90 degrees of roll or pitch, the up axis points partly downward and this dot
		// product turns positive.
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
			
			
			
			// For example, a car flipped at 30 s and righted at 31 s resets the timer. If it flips
			// again at 33 s, Loss is called at 35 s.
			if (Time.time >= upDown + 2)
			{
				
				mainScript.Loss ();
				
			}
			
			
			
		}		
		
		
	}
	
	
}
