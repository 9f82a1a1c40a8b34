/*
 * Runs one level scene. Awake reads the saved checkpoint and the car choice from PlayerPrefs,
 * spawns that car at one of three spawn points and renames it myplayer so later lookups by name
 * find it. Update watches the fuel bar and ends the run through Loss once it is empty. Won and
 * Loss share the wonlose flag, so only the first one called takes effect. Won stores the star
 * count in a digit of the StarLevel string, adds currency and XP, and schedules the star
 * animations.
 */
using UnityEngine;
using UnityEngine.UI;
using EVP;

public class Level7 : MonoBehaviour
{
    /// <summary>
    /// Set the first time the fuel bar reads empty, so the out-of-fuel message and Loss run once
    /// rather than every frame.
    /// </summary>
    bool AdShowWin;
    public   GameObject fuelDamageObject;

    public VehicleFuelBar VFB;


    public GameObject[] _cars;
    public GameObject carInUse;
	public GameObject spawnPoint1;
    public GameObject spawnPoint2;
    public GameObject spawnPoint3;
    public GameObject wonUI;
    public GameObject lossUI;
    public GameObject[] starparticle;

    public Text LostTxt;
     public Text xpGainTxt;

    public Text ColecVDTxt;
    public  Text ColecVDLostTxt;
    public  Text starTxt;

    GameObject playerCar;
    public GameObject canvasObj;
    public GameObject CarControl;
    public GameObject arrow;

    public AudioClip sound;

    string levelstar;
    int star;
    /// <summary>
    /// Shared guard for Won and Loss: whichever runs first sets it, and the other then returns at
    /// once, so a level cannot end twice.
    /// </summary>
    bool wonlose;
    public Text Timer;
    public GameObject resetBtn;

    bool oneTime2;
    public VehicleController vehicleController;
    public GameObject lightGLow;

    void Awake()
    {
        // A missing checkpoint key is seeded with 0, so a first run starts at spawnPoint1; the
        // values 1 and 2 select spawnPoint2 and spawnPoint3.
        if (!PlayerPrefs.HasKey("Level7Pos")) {

			PlayerPrefs.SetInt ("Level7Pos", 0);
		}

        // The reset button is shown only when resuming from a later checkpoint; ResetMis sets the
        // value back to 0.
        if (PlayerPrefs.GetInt("Level7Pos") == 1 || PlayerPrefs.GetInt("Level7Pos") == 2)
        {
            resetBtn.SetActive(true);
        }

        int i = 0;
        PlayerPrefs.SetInt("starHit", 0);
        // i counts every car, matched or not, so it equals the chosen car's array index. For
        // example, a match at _cars[2] stores FuelPP2 and DamagePP2. If several names match, the
        // last one wins.
        foreach (GameObject car in _cars)
        {
            if (car.name == PlayerPrefs.GetString("carChoice"))
            {
                carInUse = car;

                PlayerPrefs.SetString("FuelPP", "FuelPP" + i.ToString());
                PlayerPrefs.SetString("DamagePP", "DamagePP" + i.ToString());
            }
            i++;
        }
        if (PlayerPrefs.GetInt("Level7Pos") == 0)
        {
            playerCar = Instantiate(carInUse, spawnPoint1.transform.position, spawnPoint1.transform.rotation);
        }
        else if (PlayerPrefs.GetInt("Level7Pos") == 1)
        {
            playerCar = Instantiate(carInUse, spawnPoint2.transform.position, spawnPoint2.transform.rotation);
        }
        else if (PlayerPrefs.GetInt("Level7Pos") == 2)
        {
            playerCar = Instantiate(carInUse, spawnPoint3.transform.position, spawnPoint3.transform.rotation);
        }
        // From here on carInUse refers to the spawned instance. The rename must come before the
        // Find calls below, which locate the car through the path myplayer.
        carInUse = playerCar;
        carInUse.name = "myplayer";
        playerCar.AddComponent<HitAndRun7>().enabled = true;
        playerCar.GetComponent<Customizations> ().enabled = false;
        lightGLow = GameObject.Find("myplayer/White_glow");
        lightGLow.SetActive(false);

        // The star methods fetch this source and pass sound to PlayOneShot, so they need it
        // whether it was added here or already present.
        if (this.GetComponent<AudioSource>() == null)
        {
            this.gameObject.AddComponent<AudioSource>();
            this.GetComponent<AudioSource>().clip = sound;
            this.GetComponent<AudioSource>().Stop();

        }
        vehicleController = GameObject.Find("myplayer").GetComponent<VehicleController>();
    }

    void Start()
	{
        levelstar = PlayerPrefs.GetString("StarLevel");


	}

    public void ShowADNow()
    {
        // AppLovin is tried first and Unity Ads is the fallback. After either is shown, a new
        // AppLovin interstitial is preloaded for the next call. If neither is ready, nothing is
        // shown.
        if (AppLovin.HasPreloadedInterstitial())
        {
            AppLovin.ShowInterstitial();
            AppLovin.PreloadInterstitial();
        }
        else
        {
            if (UnityEngine.Advertisements.Advertisement.IsReady())
            {
                UnityEngine.Advertisements.Advertisement.Show();
                AppLovin.PreloadInterstitial();

            }
        }

    }


    void Update()
    {
        // The exact comparison with 0 ends the run only once the bar is fully drained. Loss then
        // sets LostTxt again from the OutOfFuel and FullyDamage preferences.
        if (VFB.verticle.fillAmount == 0 )
        {
            if (AdShowWin == false)
            {
                AdShowWin = true;
                AndroidMessage.Create("Out of Fuel", "Please Refill from Garage");
                LostTxt.text = "\"Out of Fuel. Please Refill from Garage\"";
                Loss();

            }

        }
        if (Input.GetKey (KeyCode.Escape)) {
			Application.LoadLevel ("Scene3Level");
            }

    }



    public void Won()
    {
        if (wonlose == true)
        {
            return;
        }

        wonlose = true;
        fuelDamageObject.SetActive(true);

        star = PlayerPrefs.GetInt("starHit");

        PlayerPrefs.SetInt("WinTotal", PlayerPrefs.GetInt("WinTotal") + 1);
        PlayerPrefs.SetInt("EarnedVDollar", PlayerPrefs.GetInt("EarnedVDollar") + 500);


        // Character 6 of StarLevel holds this level's star count, and character 7 is set to '0'
        // whenever it is '9'. A '0' in slot 6 is always overwritten; otherwise only a higher count
        // replaces it. For example, "......19" with star 3 becomes "......30", while "......29"
        // with star 1 is left unchanged. Each Remove/Insert pair replaces one character in place.
        if (levelstar[6] == '0' && levelstar[7] == '9')
        {
            levelstar = levelstar.Remove(6, 1);
            levelstar = levelstar.Insert(6, star.ToString());
            levelstar = levelstar.Remove(7, 1);
            levelstar = levelstar.Insert(7, "0");
            PlayerPrefs.SetString("StarLevel", levelstar);

        }
        else if (levelstar[6] == '0' && levelstar[7] != '9')
        {
            levelstar = levelstar.Remove(6, 1);
            levelstar = levelstar.Insert(6, star.ToString());
            PlayerPrefs.SetString("StarLevel", levelstar);

        }
        else if ((int.Parse(levelstar[6].ToString()) < star) && (levelstar[7] != '9'))
        {
            levelstar = levelstar.Remove(6, 1);
            levelstar = levelstar.Insert(6, star.ToString());
            PlayerPrefs.SetString("StarLevel", levelstar);

        }
        else if ((int.Parse(levelstar[6].ToString()) < star) && (levelstar[7] == '9'))
        {
            levelstar = levelstar.Remove(6, 1);
            levelstar = levelstar.Insert(6, star.ToString());
            levelstar = levelstar.Remove(7, 1);
            levelstar = levelstar.Insert(7, "0");
            PlayerPrefs.SetString("StarLevel", levelstar);

        }

        wonUI.SetActive(true);
        Camera.main.transform.position = new Vector3(1000, 1000, 1000);
        canvasObj.SetActive(false);
        CarControl.SetActive(false);
        Destroy(GameObject.Find("myplayer"));
        Destroy(arrow);

        ColecVDTxt.text = PlayerPrefs.GetInt("CollVD").ToString();

        // XP by stars: 3 gives 10, 2 gives 6, 1 gives 3 and 0 gives 1. Invoke calls the star
        // methods by name at 1, 1.5 and 2 seconds, so renaming those methods breaks these calls.
        if (star == 3)
        {
            xpGainTxt.text = "10";
            PlayerPrefs.SetInt("xP", PlayerPrefs.GetInt("xP") + 10);
            Invoke("star1", 1f);
            Invoke("star2", 1.5f);
            Invoke("star3", 2f);

        }
        else if (star == 2)
        {
            PlayerPrefs.SetInt("xP", PlayerPrefs.GetInt("xP") + 6);
            xpGainTxt.text = "6";

            Invoke("star1", 1f);
            Invoke("star2", 1.5f);


        }
        else if (star == 1)
        {
            PlayerPrefs.SetInt("xP", PlayerPrefs.GetInt("xP") + 3);
            xpGainTxt.text = "3";
            Invoke("star1", 1f);


        }
        else if (star == 0)
        {
            PlayerPrefs.SetInt("xP", PlayerPrefs.GetInt("xP") + 1);
            xpGainTxt.text = "1";



        }
    }
    public void Loss()
    {
        if (wonlose == true)
        {
            return;
        }
        wonlose = true;
        fuelDamageObject.SetActive(true);

        CarControl.SetActive(false);
        Destroy(GameObject.Find("copCar"));
        Destroy(GameObject.Find("Cop_1"));
        Destroy(GameObject.Find("Cop_2"));
        // A loss still pays 50 EarnedVDollar, against 500 for a win.
        PlayerPrefs.SetInt("EarnedVDollar", PlayerPrefs.GetInt("EarnedVDollar") + 50);
        // A 0 in OutOfFuel selects the fuel message first, then a 0 in FullyDamage selects the
        // damage message; any other combination falls back to Try again.
        if (PlayerPrefs.GetInt("OutOfFuel") == 0 )
        {
            LostTxt.text = "\"Out of Fuel. Please Refill from Garage\"";
        }
        else if (PlayerPrefs.GetInt("FullyDamage") == 0 )
        {

            LostTxt.text = "\"Fully Damage. Please Repair from Garage\"";
        }
        else
        {
            LostTxt.text = "\"Try again\"";

        }
        ColecVDLostTxt.text = PlayerPrefs.GetInt("CollVD").ToString();
        lossUI.SetActive(true);
        Camera.main.transform.position = new Vector3(1000, 1000, 1000);
        canvasObj.SetActive(false);
        Destroy(GameObject.Find("myplayer"));
        Destroy(arrow);
    }


    public void menu()
    {
        Application.LoadLevel("Scene2Main");
    }

    public void Restart()
    {

        // Reloading keeps Level7Pos, so the car respawns at the saved checkpoint; ResetMis clears
        // it first.
        Application.LoadLevel("Level7");
    }


    public void ResetMis()
    {
        PlayerPrefs.SetInt("Level7Pos", 0);
        Application.LoadLevel("Level7");
    }

    public void Garage()
    {
        if (PlayerPrefs.GetInt("noAds") == 0)
        {
            ShowADNow();

        }
        Application.LoadLevel("Scene4CarShop");
    }
    public void next()
    {

        if (PlayerPrefs.GetInt("noAds") == 0)
        {
            ShowADNow();

        }
        Application.LoadLevel("Scene3Level");
    }

    public void star1()
    {
        // Each star method fills one more star and enables the matching starparticle entry, so
        // starparticle needs at least three elements.
        starTxt.text = "★ ☆ ☆";
        starparticle[0].SetActive(true);
        GetComponent<AudioSource>().PlayOneShot(sound);

    }
    public void star2()
    {
        starTxt.text = "★ ★ ☆";
        starparticle[1].SetActive(true);
        GetComponent<AudioSource>().PlayOneShot(sound);
    }
    public void star3()
    {
        starTxt.text = "★ ★ ★";
        starparticle[2].SetActive(true);
        GetComponent<AudioSource>().PlayOneShot(sound);
    }

    public void HomeBtn()
    {
        Application.LoadLevel("Scene2Main");
    }
        /// <summary>
        /// Drive is toggled on wheels 0 and 1 and steering on wheels 2 and 3 of the controller
        /// found in Awake, so the wheels array needs at least four entries.
        /// </summary>
        public void FourByFour(bool newValue)
        {
            vehicleController.wheels[0].drive = newValue;
            vehicleController.wheels[1].drive = newValue;
        }

        public void FourByFourSteering(bool newValue)
        {
            vehicleController.wheels[2].steer = newValue;
            vehicleController.wheels[3].steer = newValue;
        }
}
