/*
 * Handles the Level8 round from the car it is attached to. WinTrigger and LostTrigger call Won and
 * Loss, and Pos1Trigger and Pos2Trigger store 1 or 2 under the PlayerPrefs key Level8Pos. Three
 * rock-fall triggers start their matching rock fall once each, and two seconds spent tipped over
 * calls Loss. Level8 and the player are found by exact object name.
 */
using UnityEngine;
using EVP;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;

public class HitAndRun8 : MonoBehaviour
{
		GameObject copInstantiation;
		copInstantiation copInstan;

		Level8 mainScript;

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
				mainScript = GameObject.Find("Level8").GetComponent<Level8>();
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
				if(other.gameObject.name == "Pos1Trigger")
				{
						// A later position trigger overwrites the earlier value, so the key holds
						// whichever of the two was crossed last.
						PlayerPrefs.SetInt("Level8Pos",1);
				}
				if(other.gameObject.name == "Pos2Trigger")
				{
						PlayerPrefs.SetInt("Level8Pos",2);
				}
				if(other.gameObject.name == "RockFallTrigger")
				{
						mainScript.rockFall ();
						// The trigger is destroyed after firing, so the same rock fall cannot be
						// started twice.
						Destroy(other.gameObject);
				}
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
			// A dot above zero means the car leans past sideways, and the first such frame stamps
			// the start time.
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
