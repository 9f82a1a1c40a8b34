/*
 * Drives the Level6 round from the car it is attached to. WinTrigger and LostTrigger call Won and
 * Loss, and four rock-fall trigger objects each start their own rock fall on Level6. Lying tipped
 * over for two seconds also calls Loss. Level6 and the player are looked up by exact object name
 * in Awake and Start.
 */
using UnityEngine;
using EVP;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;

public class HitAndRun6 : MonoBehaviour
{
		GameObject copInstantiation;
		copInstantiation copInstan;

		Level6 mainScript;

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
		void Awake()
		{
				copInstan = GameObject.Find("copInstantiation").GetComponent<copInstantiation>();
				mainScript = GameObject.Find("Level6").GetComponent<Level6>();
		}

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
				if(other.gameObject.name == "WinTrigger")
				{
						mainScript.Won ();
				}

				if(other.gameObject.name == "LostTrigger")
				{
						mainScript.Loss ();
				}
				if(other.gameObject.name == "RockFallTrigger")
				{
						mainScript.rockFall ();
						// Destroying the trigger after the call keeps a second pass from starting
						// the same rock fall again.
						Destroy(other.gameObject);
				}
				// Each numbered trigger name maps to its own rockFall method, so renaming a
				// trigger in the scene disconnects it.
				if(other.gameObject.name == "RockFallTrigger (1)")
				{
						mainScript.rockFall2 ();
						Destroy(other.gameObject);
				}
				if(other.gameObject.name == "RockFallTrigger (2)")
				{
						mainScript.rockFall3 ();
						Destroy(other.gameObject);
				}
				if(other.gameObject.name == "RockFallTrigger (3)")
				{
						mainScript.rockFall4 ();
						Destroy(other.gameObject);
				}
		}

		void OnCollisionEnter(Collision collision)
		{
		
		}

		void OnCollisionStay(Collision collision)
		{

		}
	float upDown;
		void Update()
		{
			// Leaning past sideways starts a two-second clock toward Loss, and only righting the
			// car resets it.
			if(!upDownBool && Vector3.Dot(transform.up, Vector3.down) > 0)
			{
				upDown = Time.time;
				upDownBool = true;
			}
			if(upDownBool)
			{
					if(Vector3.Dot(transform.up, Vector3.down) < 0)
					{
						upDown = Time.time;
						upDownBool = false;
					}
					if(Time.time >= upDown + 2f)
					{
						mainScript.Loss ();
					}
			}
		}
}
