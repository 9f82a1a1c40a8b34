/*
 * Ends the Level20 run for the object named myplayer when it enters LostTrigger or after two
 * seconds upside down, by calling Loss on the controller cached in Awake. Other objects with this
 * component keep timing flips but never report them.
 */
using UnityEngine;
using EVP;
using UnityEngine.UI;

public class HitAndRun20 : MonoBehaviour
{

    GameObject copInstantiation;
    copInstantiation copInstan;

    Level20 mainScript;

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

    float upDown;

	Image DamageBar;

    float newTimeScale;
    float slowFactor = 30f;

	string DamagePPFloat;

    void Awake()
    {

        mainScript = GameObject.Find("Level20").GetComponent<Level20>();



    }
    // Use this for initialization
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
        // The second test limits the loss to the player, since any object carrying this script
        // receives trigger events.
        if (other.gameObject.name == "LostTrigger"
							&& gameObject.name == "myplayer")
        {


            mainScript.Loss();
        }
    }

    void OnCollisionEnter(Collision collision)
    {




    }

    void OnCollisionStay(Collision collision)
    {



    }

    void Update()
    {


        if (!upDownBool && Vector3.Dot(transform.up, Vector3.down) > 0f)

        {

            upDown = Time.time;



            upDownBool = true;

        }

        if (upDownBool)

        {


            // A negative dot means the car is upright again, so the timer restarts and the flag
            // clears. The check below then cannot pass in this frame.
            if (Vector3.Dot(transform.up, Vector3.down) < 0f)

            {

                upDown = Time.time;

                upDownBool = false;

            }



            if (Time.time >= upDown + 2 && gameObject.name == "myplayer")

            {

                mainScript.Loss();

            }



        }


    }


}
