/*
 * Player-car rules: named triggers call the level's Won or Loss, lasting contact with a cop car
 * busts the player, lying upside down for 2 seconds loses, and in Level1 a SpawnCop marker is
 * moved to trail the car. mainScript is only found in Level1, so these level calls rely on that
 * scene.
 */
using UnityEngine;
using EVP;

public class HitAndRun : MonoBehaviour {

	GameObject copInstantiation;
	copInstantiation copInstan;
	Level1 mainScript;

	float time1;
	public RigidbodyPause pauseGame;
	public GameObject uiDisableBtn;

	VehicleRandomInput VRI1;
	VehicleRandomInput VRI2;
	bool oneTime;
	bool multiTime;
	bool upDownBool;

	public GameObject copSpawn;

	public bool slowMotionON = false;
	private Vector3 currentPos;
	float upDown;

	// Use this for initialization
	void Awake () {
		if (Application.loadedLevelName == "Level1") 
		{
			mainScript = GameObject.Find("Level1").GetComponent<Level1>();
		}
	}

	private ParticleSystem sparkParticle;
	public GameObject sparkOject;

	void Start()
	{
		pauseGame = GameObject.Find("myplayer").GetComponent<RigidbodyPause>();
		copSpawn = GameObject.Find("SpawnCop");
		currentPos = transform.position;
	}

	void OnTriggerExit(Collider other)
	{
	
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "WinTrigger") {
						mainScript.Won ();



				} else if (other.gameObject.name == "LostTrigger") {
						mainScript.Loss ();


				}
	}

	void OnCollisionEnter(Collision collision) {

		if (Application.loadedLevelName == "Level1") {
						if (collision.gameObject.name == "copCar" || collision.gameObject.name == "Cop_1" || collision.gameObject.name == "Cop_2" || collision.gameObject.tag == "traffic") {
								// Every new contact with a cop or traffic car restarts a 2-second
								// grace window that OnCollisionStay checks.
								time1 = Time.time + 2;
								if (collision.relativeVelocity.magnitude > 30) {

										Vector3 hit = collision.contacts[0].point;
										sparkOject.transform.position = hit;
										sparkOject.transform.rotation = Quaternion.identity;
										sparkParticle = sparkOject.GetComponent<ParticleSystem>();
										sparkParticle.startSize = 0.05f;
										sparkOject.SetActive(true);
				

								}
						}
				}
		}

	void OnCollisionStay(Collision collision) {
		if (Application.loadedLevelName == "Level1") {
			if (collision.gameObject.name == "copCar" || collision.gameObject.name == "Cop_1" || collision.gameObject.name == "Cop_2") {
				// Still touching a cop 2 seconds after the last new contact pauses the car and
				// ends the level as busted.
				if (Time.time >= time1) {
					pauseGame.pause = true;
					mainScript.copBusted = true;
					mainScript.Loss ();
				}
			}
		}

	}

	// Update is called once per frame
	void Update () {
		// A positive dot product means the car's up axis points below the horizon, that is, it is
		// tilted past 90 degrees or on its roof.
		if(!upDownBool && Vector3.Dot(transform.up,Vector3.down)>0)
		{
			upDown = Time.time;
			upDownBool = true;
		}
		if (upDownBool) 
		{
			// Righting the car before 2 seconds clears the timer.
			if(Vector3.Dot(transform.up,Vector3.down)<0)
			{
				upDown = Time.time;
				upDownBool = false;
			}
			if(Time.time>=upDown+2)
			{
				mainScript.Loss();
			}
				                            
		}

		if(Application.loadedLevelName == "Level1" && !multiTime)
		{
			multiTime = true;
			Invoke("spawnPointMethod",0.5f);
		}
	}

	void spawnPointMethod()
	{
		// Checked every 0.5 seconds; once the marker is over 25 units away it jumps to the car's
		// position recorded at the previous move, so it stays one step behind the car.
		if(Vector3.Distance(copSpawn.transform.position, transform.position)>25.0f)
		{
			copSpawn.transform.position = currentPos;
			currentPos = transform.position;
			copSpawn.transform.rotation = transform.rotation;
		}
		multiTime = false;
	}
}
