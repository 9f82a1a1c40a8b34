/*
 * Runs one driving level. Awake spawns the car chosen in PlayerPrefs from _cars, stores fuel and
 * damage pref keys based on that car's index, and caches its vehicle controller. Update watches
 * the fuel bar and ends the run as a loss when the bar is empty. Won and Loss share a flag, so
 * only the first of them to run takes effect. That call pays out currency and shows a result
 * panel; on a win it also updates the StarLevel string and awards xP. The button handlers load
 * other scenes, and some may show an interstitial ad first.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Level19 : MonoBehaviour
{
    /// <summary>
    /// Set once the empty-fuel loss has been triggered, so Update does not repeat the message and
    /// the Loss call on later frames.
    /// </summary>
    bool AdShowWin;
    public float time = 90f;
    public GameObject fuelDamageObject;
    public VehicleFuelBar VFB;
    public GameObject[] _cars;
    public GameObject carInUse;
    public GameObject spawnPoint;

    public GameObject wonUI;
    public GameObject lossUI;
    public GameObject[] starparticle;

    public Text LostTxt;
    public Text xpGainTxt;
    public Text ColecVDTxt;
    public Text ColecVDLostTxt;
    public Text starTxt;

    GameObject playerCar;

    public GameObject canvasObj;
    public GameObject CarControl;
    public GameObject arrow;

    public AudioClip sound;

    /// <summary>
    /// The StarLevel progress string loaded in Start; Won edits only the characters at indices 18
    /// and 19.
    /// </summary>
    string levelstar;
    int star;
    /// <summary>
    /// Shared by Won and Loss; once either has run, both return at once, so the level can end only
    /// once.
    /// </summary>
    bool wonlose;
    public Text Timer;
    bool oneTime2;
    public GameObject lightGLow;
    bool timeStartBool;
    public EVP.VehicleController vehicleController;


    void Awake()
    {
        int carnum = 0;
        // Resets the per-run star counter so Won reads only the stars collected in this attempt.
        PlayerPrefs.SetInt("starHit", 0);

        // Keeps the car whose name matches carChoice. If several match, the last one wins; if none
        // match, carInUse keeps its inspector value. carnum is the car's position in _cars, so the
        // third entry gives the keys "FuelPP2" and "DamagePP2".
        foreach (GameObject car in _cars)
        {
            if (car.name == PlayerPrefs.GetString("carChoice"))
            {
                carInUse = car;
                PlayerPrefs.SetString("FuelPP", "FuelPP" + carnum.ToString());
                PlayerPrefs.SetString("DamagePP", "DamagePP" + carnum.ToString());
            }

            carnum++;
        }

        playerCar = Instantiate(carInUse, spawnPoint.transform.position, spawnPoint.transform.rotation);
        // The spawned copy is renamed so that the Find calls here, in Won and in Loss can reach it
        // by the fixed name "myplayer".
        carInUse = playerCar;
        carInUse.name = "myplayer";
        playerCar.AddComponent<HitAndRun19>().enabled =true;
        playerCar.GetComponent<Customizations>().enabled = false;
        // The glow child is found by its path under the renamed car, so this lookup must come
        // after the rename.
        lightGLow = GameObject.Find("myplayer/White_glow");
        lightGLow.SetActive(false);


        // An AudioSource is added only when the object has none, and the clip is set only in that
        // case; the star methods play sound through it.
        if (GetComponent<AudioSource>() == null)
        {
            gameObject.AddComponent<AudioSource>();
            gameObject.GetComponent<AudioSource>().clip = sound;
            gameObject.GetComponent<AudioSource>().Stop();
        }


        // Cached for FourByFour and FourByFourSteering.
        vehicleController = GameObject.Find("myplayer").GetComponent<EVP.VehicleController>();
    }

    void Start()
    {
        levelstar = PlayerPrefs.GetString("StarLevel");
    }


    /// <summary>
    /// Prefers a preloaded AppLovin interstitial and falls back to Unity Ads when it is ready. In
    /// both cases another AppLovin interstitial is requested. When neither is ready, nothing is
    /// shown.
    /// </summary>
    public void ShowADNow()
    {


        if (AppLovin.HasPreloadedInterstitial())
        {
            AppLovin.ShowInterstitial();
            AppLovin.PreloadInterstitial();

        }
        else if (Advertisement.IsReady())
        {
            Advertisement.Show();
            AppLovin.PreloadInterstitial();

        }
    }
	
	void Update ()
    {

        // Stays true on every later frame because the bar remains at zero, so the flag limits the
        // native message and Loss to one call. Loss then sets LostTxt again from the saved prefs.
        if (VFB.verticle.fillAmount == 0)
        {

            if (!AdShowWin)
            {
                AdShowWin = true;
                AndroidMessage.Create("Out of Fuel", "Please Refill from Garage");
                LostTxt.text = "\"Out of Fuel. Please Refill from Garage\"";
                Loss();
            }


            
        }

		// GetKey is true on each frame the key is held, so Scene3Level loads on the first frame of
		// the press.
		if (Input.GetKey (KeyCode.Escape)) {

            Application.LoadLevel("Scene3Level");
		}


    }

  

    public void Won()
    {
        if (wonlose)
        {
            return;
        }
        wonlose = true;

        fuelDamageObject.SetActive(true);

        star = PlayerPrefs.GetInt("starHit");
        // A win pays 500 EarnedVDollar and counts one more win; Loss pays 50.
        PlayerPrefs.SetInt("WinTotal", PlayerPrefs.GetInt("WinTotal") + 1);
        PlayerPrefs.SetInt("EarnedVDollar", PlayerPrefs.GetInt("EarnedVDollar") + 500);




        // StarLevel needs at least 20 characters, or these indexers throw. The digit at index 18
        // becomes star when it is '0' or lower than star, and in those cases a '9' at index 19
        // becomes '0'. Otherwise nothing is saved. Example: "09" at indices 18–19 with star 2
        // becomes "20"; a stored '3' with star 2 stays as it is.
        if (levelstar[18] == '0' && levelstar[19] == '9')
        {
            levelstar = levelstar.Remove(18, 1);
            levelstar = levelstar.Insert(18, star.ToString());

            levelstar = levelstar.Remove(19, 1);
            levelstar = levelstar.Insert(19, '0'.ToString());

            PlayerPrefs.SetString("StarLevel", levelstar);
        }
        else if (levelstar[18] == '0' && levelstar[19] != '9')
        {
            levelstar = levelstar.Remove(18, 1);
            levelstar = levelstar.Insert(18, star.ToString());

            PlayerPrefs.SetString("StarLevel", levelstar);
        }
        else if (int.Parse(levelstar[18].ToString()) < star && levelstar[19] != '9')
        {
            levelstar = levelstar.Remove(18, 1);
            levelstar = levelstar.Insert(18, star.ToString());

            PlayerPrefs.SetString("StarLevel", levelstar);
        }
        else if (int.Parse(levelstar[18].ToString()) < star && levelstar[19] == '9')
        {
            levelstar = levelstar.Remove(18, 1);
            levelstar = levelstar.Insert(18, star.ToString());

            levelstar = levelstar.Remove(19, 1);
            levelstar = levelstar.Insert(19, '0'.ToString());

            PlayerPrefs.SetString("StarLevel", levelstar);
        }

        wonUI.SetActive(true);
        // Moves the camera far away, hides the HUD and controls, and destroys the player car and
        // arrow while the win panel is shown.
        Camera.main.transform.position = new Vector3(1000f, 1000f, 1000f);
        canvasObj.SetActive(false);
        CarControl.SetActive(false);
        Destroy(GameObject.Find("myplayer"));
        Destroy(arrow);
        ColecVDTxt.text = PlayerPrefs.GetInt("CollVD").ToString();

        // xP rises by 10, 6, 3 or 1 for 3, 2, 1 or 0 stars. Any other star value awards nothing
        // and shows no stars. Invoke calls star1 to star3 by name, half a second apart, so
        // renaming those methods stops the animation.
        if (star == 3)
        {
         
            xpGainTxt.text = "10";
            PlayerPrefs.SetInt("xP", PlayerPrefs.GetInt("xP") + 10);
			Invoke ("star1",1f);
			Invoke ("star2",1.5f);
			Invoke ("star3",2f);
        }
        else if (star == 2)
        {
            PlayerPrefs.SetInt("xP", PlayerPrefs.GetInt("xP") + 6);
            xpGainTxt.text = "6";
			Invoke ("star1",1f);
			Invoke ("star2",1.5f);
        }
        else if (star == 1)
        {
            PlayerPrefs.SetInt("xP", PlayerPrefs.GetInt("xP") + 3);
            xpGainTxt.text = "3";
			Invoke ("star1",1f);
        }
        else if (star == 0)
        {
            PlayerPrefs.SetInt("xP", PlayerPrefs.GetInt("xP") + 1);
            xpGainTxt.text = "1";
        }
    }

    /// <summary>
    /// Disables the controls, destroys the cop objects found by name and pays 50 EarnedVDollar. It
    /// shows the fuel text when the OutOfFuel pref is 0, otherwise the damage text when FullyDamage
    /// is 0, otherwise "Try again".
    /// </summary>
    public void Loss()
    {
        if (wonlose)
        {
            return;
        }
        wonlose = true;
        fuelDamageObject.SetActive(true);
        CarControl.SetActive(false);
        Destroy(GameObject.Find("copCar"));
        Destroy(GameObject.Find("Cop_1"));
        Destroy(GameObject.Find("Cop_2"));
        PlayerPrefs.SetInt("EarnedVDollar", PlayerPrefs.GetInt("EarnedVDollar") + 50);

        if (PlayerPrefs.GetInt("OutOfFuel") == 0)
        {
            LostTxt.text = "\"Out of Fuel. Please Refill from Garage\"";
        }
        else if (PlayerPrefs.GetInt("FullyDamage") == 0)
        {
            LostTxt.text = "\"Fully Damage. Please Repair from Garage\"";
        }
        else
        {
            LostTxt.text = "\"Try again\"";
        }
        ColecVDLostTxt.text = PlayerPrefs.GetInt("CollVD").ToString();
        lossUI.SetActive(true);
        Camera.main.transform.position = new Vector3(1000f, 1000f, 1000f);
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
        // Reloading the scene reruns Awake, which resets starHit.
        Application.LoadLevel("Level19");
    }

    public void Garage()
    {
        // The ad is requested only while the noAds pref is 0; the scene then loads either way.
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

    /// <summary>
    /// Each star method updates the star line, turns on the particle object at its own index and
    /// plays sound once, so starparticle needs at least three entries.
    /// </summary>
    public void star1()
    { 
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
    /// Sets drive on the wheels at indices 0 and 1 only, using the controller cached in Awake.
    /// </summary>
    public void FourByFour(bool newValue)
    {
        vehicleController.wheels[0].drive = newValue;
        vehicleController.wheels[1].drive = newValue;
    }

    public void FourByFourSteering(bool newValue)
    {
        // Sets steer on the wheels at indices 2 and 3 only, so the controller needs at least four
        // wheels.
        vehicleController.wheels[2].steer = newValue;
        vehicleController.wheels[3].steer = newValue;
    }

   
}
