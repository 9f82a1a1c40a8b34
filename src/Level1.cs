/*
 * Runs one level scene. Awake spawns the car chosen in PlayerPrefs at the spawn point. Won or
 * Loss, whichever is called first, ends the run, writes rewards and progress to PlayerPrefs and
 * swaps the play UI for a result panel. The two methods share the wonlose latch, so only the first
 * outcome counts. Won schedules star1 to star3 with Invoke to reveal the earned stars with a
 * sound, and the button handlers load other scenes, some showing an interstitial ad first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using EVP;
using EVP.SimpleInput.Internal;



public class Level1 : MonoBehaviour
{
	public GameObject fuelDamageObject;
	public VehicleFuelBar VFB;
	/// <summary>
	/// Candidate car prefabs. The one whose name equals the stored "carChoice" string is spawned,
	/// and its array index builds its fuel and damage pref keys.
	/// </summary>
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
	public bool copBusted = false;
	public Text starTxt;

	private GameObject playerCar;
	public GameObject canvasObj;
	public GameObject CarControl;
	public GameObject arrow;
	public AudioClip sound;
	private string levelstar;
	private int star;
	/// <summary>
	/// Latch shared by Won and Loss so that whichever is called first settles the outcome and the
	/// other returns at once.
	/// </summary>
	private bool wonlose = false;
	public Text Timer;
	bool oneTime2;

	public VehicleController vehicleController;

	public GameObject lightGLow;

	bool AdShowWin;

	void Awake()
	{
		int i = 0;
        // Resets the star count for this run; Won reads it back from the same key.
        PlayerPrefs.SetInt("starHit", 0);

		foreach (GameObject car in _cars) 
		{
			if (car.name == PlayerPrefs.GetString("carChoice")) {
				carInUse = car;

				// Stores key names, e.g. index 2 gives "FuelPP2" and "DamagePP2". If no name
				// matches, carInUse keeps its Inspector value and the keys are untouched; if
				// several match, the last one wins.
				PlayerPrefs.SetString("FuelPP", "FuelPP"+i.ToString());
				PlayerPrefs.SetString("DamagePP", "DamagePP"+i.ToString());
			}
			i++;
		}
		playerCar = Instantiate (carInUse, spawnPoint.transform.position, spawnPoint.transform.rotation);
		carInUse = playerCar;
		// The path lookup below, the Destroy calls in Won and Loss and the controller lookup at
		// the end of Awake all find the car by this name.
		carInUse.name = "myplayer";
		playerCar.AddComponent<HitAndRun>().enabled = true;
		playerCar.GetComponent<Customizations> ().enabled = false;

		lightGLow = GameObject.Find ("myplayer/White_glow");
		lightGLow.SetActive (false);

        // A source is added only when none exists; the star methods play their sound through this
        // component.
        if (gameObject.GetComponent<AudioSource>() == null)
        {
            gameObject.AddComponent<AudioSource>();

            gameObject.GetComponent<AudioSource>().clip = sound;
            gameObject.GetComponent<AudioSource>().Stop();
        }

		vehicleController = GameObject.Find("myplayer").GetComponent<VehicleController>();
	}

	private float slowFactor = 30.0f;

	void Start()
	{
		levelstar = PlayerPrefs.GetString("StarLevel");
	}

	// Update is called once per frame
	void Update()
	{
		// The AdShowWin latch lets this fire once, and only when the fuel bar fill is exactly 0.
		if (VFB.verticle.fillAmount == 0 && !AdShowWin) {
			AdShowWin = true;
			AndroidMessage.Create ("Out of Fuel", "Please Refill from Garage");
			LostTxt.text = "\"Out of Fuel. Please Refill from Garage\"";
			Loss ();
		}

		if (Input.GetKey(KeyCode.Escape))
		{
			Application.LoadLevel("Scene3Level");
		}
	}

	public void Won()
	{
		if (wonlose) {
			return;
		}
		wonlose = true;

		// World Settings
		fuelDamageObject.SetActive (true);

		// Returns time to normal speed and scales the fixed step and the maximum frame step up by
		// slowFactor (30), e.g. a fixed step of 0.001 becomes 0.03.
		if (playerCar.GetComponent<HitAndRun>().slowMotionON == true)
		{
			Time.timeScale = 1.0f;
			Time.fixedDeltaTime *= slowFactor;
			Time.maximumDeltaTime *= slowFactor;
		}

		star = PlayerPrefs.GetInt("starHit");
		PlayerPrefs.SetInt("WinTotal", PlayerPrefs.GetInt ("WinTotal")+1);
		PlayerPrefs.SetInt ("EarnedVDollar", PlayerPrefs.GetInt ("EarnedVDollar") + 500);


		// Index 0 of StarLevel holds this level's star digit. That digit is overwritten when it is
		// '0' or less than star, and a '9' at index 1 becomes '0' when it is written. For example,
		// "09" with star 2 becomes "20", while "13" with star 1 stays. The string needs two
		// characters, and index 0 must be a digit or int.Parse throws.
		if(levelstar[0] == '0' && levelstar[1] == '9')
		{
			levelstar = levelstar.Remove(0, 1);
			levelstar = levelstar.Insert(0, star.ToString());
			levelstar = levelstar.Remove(1, 1);
			levelstar = levelstar.Insert(1,"0");
			PlayerPrefs.SetString("StarLevel",levelstar);
		}
		else if(levelstar[0] == '0' && levelstar[1] != '9')
		{
			levelstar = levelstar.Remove(0, 1);
			levelstar = levelstar.Insert(0, star.ToString());
			PlayerPrefs.SetString("StarLevel",levelstar);
		}
		else if(int.Parse(levelstar[0].ToString())<star && levelstar[1] != '9')
		{
			levelstar = levelstar.Remove(0, 1);
			levelstar = levelstar.Insert(0, star.ToString());
			PlayerPrefs.SetString("StarLevel",levelstar);
		}
		else if(int.Parse(levelstar[0].ToString()) < star && levelstar[1] == '9')
		{
			levelstar = levelstar.Remove(0, 1);
			levelstar = levelstar.Insert(0, star.ToString());
			levelstar = levelstar.Remove(1, 1);
			levelstar = levelstar.Insert(1, "0");
			PlayerPrefs.SetString("StarLevel", levelstar);
		}

		wonUI.SetActive (true);
		Camera.main.transform.position = new Vector3 (1000, 1000, 1000);
		canvasObj.SetActive (false);
		CarControl.SetActive (false);
		Destroy (GameObject.Find ("myplayer"));
		Destroy (arrow);

		ColecVDTxt.text = PlayerPrefs.GetInt ("CollVD").ToString();

		// XP by stars: 3 gives 10, 2 gives 6, 1 gives 3 and 0 gives 1. star1 to star3 are
		// staggered at 1.0, 1.5 and 2.0 s so the stars appear one by one.
		if (star == 3) 
		{
			xpGainTxt.text = "10";
			PlayerPrefs.SetInt ("xP", PlayerPrefs.GetInt ("xP")+10);
			Invoke ("star1", 1.0f);
			Invoke ("star2", 1.5f);
			Invoke ("star3", 2.0f);
		}
		else if (star == 2) 
		{
			PlayerPrefs.SetInt ("xP", PlayerPrefs.GetInt ("xP")+6);
			xpGainTxt.text = "6";
			Invoke ("star1", 1.0f);
			Invoke ("star2", 1.5f);
		}
		else if (star == 1) 
		{
			PlayerPrefs.SetInt ("xP", PlayerPrefs.GetInt ("xP")+3);
			xpGainTxt.text = "3";
			Invoke ("star1", 1.0f);
		}
		else if (star == 0) 
		{
			PlayerPrefs.SetInt ("xP", PlayerPrefs.GetInt ("xP")+1);
			xpGainTxt.text = "1";
		}
	}

	public void Loss()
	{
		if (wonlose) {
			return;
		}
		wonlose = true;

		fuelDamageObject.SetActive (true);
		CarControl.SetActive (false);
		// As in Won, the slow motion is undone.
		if (playerCar.GetComponent<HitAndRun>().slowMotionON == true)
		{
			Time.timeScale = 1.0f;
			Time.fixedDeltaTime *= slowFactor;
			Time.maximumDeltaTime *= slowFactor;
		}
		Destroy (GameObject.Find ("copCar"));
		Destroy (GameObject.Find ("Cop_1"));
		Destroy (GameObject.Find ("Cop_2"));


		PlayerPrefs.SetInt ("EarnedVDollar", PlayerPrefs.GetInt ("EarnedVDollar") + 50);

		// Checks the OutOfFuel pref, then FullyDamage, then copBusted; a stored 0 in either pref
		// selects that pref's message before the later checks.
		if (PlayerPrefs.GetInt ("OutOfFuel") == 0) {
			LostTxt.text = "\"Out of Fuel. Please Refill from Garage\"";
		} 
		else if (PlayerPrefs.GetInt ("FullyDamage") == 0) {
			LostTxt.text = "\"Fully Damage. Please Repair from Garage\"";
		} 
		else if (copBusted == true) {
			LostTxt.text = "\"Busted\"";
		} 
		else {
			LostTxt.text = "\"Try again\"";
		}
		ColecVDLostTxt.text = PlayerPrefs.GetInt ("CollVD").ToString();
		lossUI.SetActive (true);
		Camera.main.transform.position = new Vector3 (1000, 1000, 1000);
		canvasObj.SetActive (false);
		Destroy (GameObject.Find ("myplayer"));
		Destroy (arrow);
	}

	public void ShowADNow()
	{
		// Prefers a preloaded AppLovin interstitial and falls back to Unity Ads if one is ready.
		// After either is shown it queues the next AppLovin preload; with neither ready nothing is
		// shown.
		if(AppLovin.HasPreloadedInterstitial())
		{
			AppLovin.ShowInterstitial();
			AppLovin.PreloadInterstitial();
		}
		else if (UnityEngine.Advertisements.Advertisement.IsReady () == true) {
			UnityEngine.Advertisements.Advertisement.Show ();
			AppLovin.PreloadInterstitial();
		}
	}

	public void menu()
	{
		Application.LoadLevel("Scene2Main");
	}

	public void Restart()
	{
		Application.LoadLevel("Level1");
	}

	public void Garage()
	{
		if (PlayerPrefs.GetInt ("noAds") == 0) {
			ShowADNow ();
		}
		Application.LoadLevel("Scene4CarShop");
	}

	public void next()
	{
		if (PlayerPrefs.GetInt ("noAds") == 0) {
			ShowADNow ();
		}
		Application.LoadLevel("Scene3Level");
	}

	public void star1()
	{
		starTxt.text = "★ ☆ ☆";
		// starparticle needs at least three entries, since star2 and star3 use indices 1 and 2.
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


	//For radio button fourbyfour
	public void FourByFour(bool newValue)
	{
		vehicleController.wheels[0].drive = newValue;
		vehicleController.wheels[1].drive = newValue;
	}

	//For radio button fourbyfour steering
	public void FourByFourSteering(bool newValue)
	{
		// Wheels 2 and 3 get the toggle's steering value, so the wheels array needs at least four
		// entries.
		vehicleController.wheels[2].steer = newValue;
		vehicleController.wheels[3].steer = newValue;
	}


}
