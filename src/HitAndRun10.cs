/*
 * Ends the Level10 run through the level controller when the object named myplayer enters
 * LostTrigger or stays upside down for two seconds. Awake caches the controller so that Update and
 * the trigger handler can call it. The fields upDown and upDownBool carry the flip timer from one
 * frame to the next.
 */
using UnityEngine;
using EVP;
using UnityEngine.UI;

public class HitAndRun10 : MonoBehaviour
{

    GameObject copInstantiation;
    copInstantiation copInstan;

    Level10 mainScript;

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

        mainScript = GameObject.Find("Level10").GetComponent<Level10>();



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


        // Tilting past 90 degrees makes this dot product positive and starts the timer. At exactly
        // 90 degrees it is zero, so nothing changes.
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



            // If the car flips at 10 s, Loss is called at 12 s and on every frame after that while
            // it stays flipped. Righting it at 11.5 s resets the timer first.
            if (Time.time >= upDown + 2 && gameObject.name == "myplayer")

            {

                mainScript.Loss();

            }



        }


    }


}
