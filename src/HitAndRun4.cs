/*
 * Reports the Level4 result from the car it sits on. Objects named WinTrigger and LostTrigger call
 * Won and Loss, and a tip-over lasting two seconds also calls Loss. References are found by exact
 * object name in Awake and Start, so those named objects must be in the scene.
 */
using UnityEngine;
using EVP;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;

public class HitAndRun4 : MonoBehaviour
{
		GameObject copInstantiation;
		copInstantiation copInstan;

		Level4 mainScript;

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
				mainScript = GameObject.Find("Level4").GetComponent<Level4>();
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
			// A dot of exactly zero, with the car lying fully on its side, neither starts nor
			// clears the timer.
			if(!upDownBool && Vector3.Dot(transform.up, Vector3.down) > 0)
			{
				upDown = Time.time;
				upDownBool = true;
			}
			if(upDownBool)
			{
					// Once local up points above the horizon again, the flag clears and the timer
					// restarts, so a short roll costs nothing.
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
