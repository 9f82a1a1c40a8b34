/*
 * Runs one level scene in the same way as Level7, but keyed to Level8Pos and HitAndRun8 and with
 * rain and falling rocks added. Awake spawns the chosen car at the saved checkpoint and names it
 * myplayer. Update ends the run through Loss once the fuel bar is empty. Won or Loss, guarded by
 * one shared flag, switch off the rain, hide the play UI, move the camera away and destroy the
 * car. Won writes the star count into characters 7 and 8 of StarLevel. The three rockFall methods
 * each drop a random rock at their own spawn point.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using EVP;


public class Level8 : MonoBehaviour
{
    /// <summary>
    /// Latches on the first frame the fuel bar reads empty, so the message box and Loss are not
    /// repeated on later frames.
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
    /// Whichever of Won and Loss runs first sets this, and the other then returns immediately, so
    /// rewards and UI changes happen only once.
    /// </summary>
    bool wonlose;
    public Text Timer;
    public GameObject resetBtn;

    bool oneTime2;
    /// <summary>
    /// The rockFall methods pick rock entries 0 to 2 and use spawnPointRock entries 0, 1 and 2, one
    /// per method, so each array needs three or more elements.
    /// </summary>
    public GameObject[] rock;
    public GameObject[] spawnPointRock;
    int countRock;
    public VehicleController vehicleController;
    public GameObject lightGLow;

    public GameObject Rain;

    void Awake()
    {
        // A missing key is seeded with 0, so a first visit spawns at spawnPoint1; the values 1 and
        // 2 select the other two spawn points and show the reset button.
        if (!PlayerPrefs.HasKey("Level8Pos"))
        {
            PlayerPrefs.SetInt("Level8Pos", 0);
        }

        if (PlayerPrefs.GetInt("Level8Pos") == 1 || PlayerPrefs.GetInt("Level8Pos") == 2)
        {
            resetBtn.SetActive(true);
        }


        int i = 0;
        PlayerPrefs.SetInt("starHit", 0);
        // The counter advances for every entry, so the saved key names carry the matched car's
        // index. For example, a match at _cars[0] stores FuelPP0 and DamagePP0.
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
        if (PlayerPrefs.GetInt("Level8Pos") == 0)
        {
            playerCar = Instantiate(carInUse, spawnPoint1.transform.position, spawnPoint1.transform.rotation);
        }
        else if (PlayerPrefs.GetInt("Level8Pos") == 1)
        {
            playerCar = Instantiate(carInUse, spawnPoint2.transform.position, spawnPoint2.transform.rotation);
        }
        else if (PlayerPrefs.GetInt("Level8Pos") == 2)
        {
            playerCar = Instantiate(carInUse, spawnPoint3.transform.position, spawnPoint3.transform.rotation);
        }
        // The spawned instance replaces the prefab reference and is named myplayer before the Find
        // calls below look it up by that name.
        carInUse = playerCar;
        carInUse.name = "myplayer";
        playerCar.AddComponent<HitAndRun8>().enabled = true;
        playerCar.GetComponent<Customizations> ().enabled = false;
        lightGLow = GameObject.Find("myplayer/White_glow");
        lightGLow.SetActive(false);
        // The clip is assigned only when a source is created here, but the star methods pass sound
        // to PlayOneShot directly, so playback does not depend on it.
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
        // The AppLovin interstitial takes priority and Unity Ads is used only if none is
        // preloaded. Either path requests a fresh AppLovin preload afterwards.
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
        // The run ends only when the bar is fully drained. The text set here is then overwritten
        // by Loss according to the OutOfFuel and FullyDamage preferences.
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

        // Rain is switched off in both Won and Loss before the result panel appears.
        Rain.SetActive(false);
        star = PlayerPrefs.GetInt("starHit");

        PlayerPrefs.SetInt("WinTotal", PlayerPrefs.GetInt("WinTotal") + 1);
        PlayerPrefs.SetInt("EarnedVDollar", PlayerPrefs.GetInt("EarnedVDollar") + 500);


        // Character 7 holds this level's star count and character 8 is reset to '0' whenever it is
        // '9'. A '0' in slot 7 is always replaced; otherwise only a larger count is written. For
        // example, slot 7 '0' with slot 8 '9' and star 2 becomes '2' and '0', while slot 7 '3'
        // with star 2 leaves the string unchanged.
        if (levelstar[7] == '0' && levelstar[8] == '9')
        {
            levelstar = levelstar.Remove(7, 1);
            levelstar = levelstar.Insert(7, star.ToString());
            levelstar = levelstar.Remove(8, 1);
            levelstar = levelstar.Insert(8, "0");
            PlayerPrefs.SetString("StarLevel", levelstar);

        }
        else if (levelstar[7] == '0' && levelstar[8] != '9')
        {
            levelstar = levelstar.Remove(7, 1);
            levelstar = levelstar.Insert(7, star.ToString());
            PlayerPrefs.SetString("StarLevel", levelstar);

        }
        else if ((int.Parse(levelstar[7].ToString()) < star) && (levelstar[8] != '9'))
        {
            levelstar = levelstar.Remove(7, 1);
            levelstar = levelstar.Insert(7, star.ToString());
            PlayerPrefs.SetString("StarLevel", levelstar);

        }
        else if ((int.Parse(levelstar[7].ToString()) < star) && (levelstar[8] == '9'))
        {
            levelstar = levelstar.Remove(7, 1);
            levelstar = levelstar.Insert(7, star.ToString());
            levelstar = levelstar.Remove(8, 1);
            levelstar = levelstar.Insert(8, "0");
            PlayerPrefs.SetString("StarLevel", levelstar);

        }

        wonUI.SetActive(true);
        Camera.main.transform.position = new Vector3(1000, 1000, 1000);
        canvasObj.SetActive(false);
        CarControl.SetActive(false);
        Destroy(GameObject.Find("myplayer"));
        Destroy(arrow);

        ColecVDTxt.text = PlayerPrefs.GetInt("CollVD").ToString();

        // Stars map to XP as 3→10, 2→6, 1→3 and 0→1. Each star earned schedules one star method by
        // name, half a second apart starting at 1 second.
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

        Rain.SetActive(false);
        CarControl.SetActive(false);
        Destroy(GameObject.Find("copCar"));
        Destroy(GameObject.Find("Cop_1"));
        Destroy(GameObject.Find("Cop_2"));
        // A loss still pays 50 EarnedVDollar, against 500 for a win.
        PlayerPrefs.SetInt("EarnedVDollar", PlayerPrefs.GetInt("EarnedVDollar") + 50);
        // OutOfFuel is checked before FullyDamage, so when both are 0 the fuel message is shown.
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

        // Level8Pos is kept, so the reloaded scene spawns the car at the saved checkpoint.
        Application.LoadLevel("Level8");
    }


    public void ResetMis()
    {
        PlayerPrefs.SetInt("Level8Pos", 0);
        Application.LoadLevel("Level8");
    }

    public void Garage()
    {
        // The ad is tried only while noAds is 0; the scene load follows in the same call either
        // way.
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
        // Each call adds one filled star, enables starparticle at the same position and plays
        // sound once.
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

    public void rockFall()
    {
        // Random.Range with int arguments excludes the upper bound, so rand is 0, 1 or 2 and only
        // the first three rock prefabs are ever chosen.
        int rand = Random.Range(0, 3);
        Instantiate(rock[rand], spawnPointRock[0].transform.position, spawnPointRock[0].transform.rotation);

    }

    public void rockFall2()
    {
        int rand = Random.Range(0, 3);
        Instantiate(rock[rand], spawnPointRock[1].transform.position, spawnPointRock[1].transform.rotation);

    }

    public void rockFall3()
    {
        int rand = Random.Range(0, 3);
        Instantiate(rock[rand], spawnPointRock[2].transform.position, spawnPointRock[2].transform.rotation);

    }

    /// <summary>
    /// Drive is toggled on wheels 0 and 1, and FourByFourSteering toggles steering on wheels 2 and
    /// 3, so the controller needs at least four wheels.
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
