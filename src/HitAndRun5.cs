/*
 * Ends the Level5 round with Loss, but only for the object named myplayer. This happens when it
 * touches an object named LostTrigger or stays tipped over for two seconds. The name check lets
 * other cars carry this script, flip or hit LostTrigger with no effect. Awake looks up only
 * Level5, and Start finds myplayer and SpawnCop by name.
 */
using UnityEngine;
using EVP;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;

public class HitAndRun5 : MonoBehaviour
{
		GameObject copInstantiation;
		copInstantiation copInstan;

		Level5 mainScript;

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
		bool slowMotionON;
		ParticleSystem sparkParticle;
		public GameObject sparkOject;
		Image DamageBar;
		float newTimeScale;
		string DamagePPFloat;
		float slowFactor=30;
		void Awake()
		{
			
				mainScript = GameObject.Find("Level5").GetComponent<Level5>();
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
				
				
				// Both names must match exactly, so another car reaching LostTrigger is ignored.
				if(other.gameObject.name == "LostTrigger" && gameObject.name=="myplayer")
				{
						mainScript.Loss ();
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
					// Tip timing still runs on every car carrying the script. Only myplayer turns
					// the elapsed two seconds into Loss.
					if(Time.time >= upDown + 2f && gameObject.name == "myplayer")
					{
						mainScript.Loss ();
					}
			}
		}
}
