/*
 * Runs a two-car race scene. Awake spawns the chosen player car and a randomly tinted copy of it
 * as the rival. Start plays a countdown through repeated StartTimer calls that releases the rival
 * and then the player's controls. Won and Loss share a latch so the first outcome settles the
 * race; both destroy the cars and show a result panel. Won also raises LevelComp, updates this
 * level's star digit, pays rewards and reveals stars by Invoke, and the other methods are button
 * handlers that load scenes or toggle drive and steering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using EVP;
using EVP.SimpleInput.Internal;

public class Level10 : MonoBehaviour
{
	bool AdShowWin;

	public GameObject fuelDamageObject;
	public VehicleFuelBar VFB;

	public GameObject[] _cars;
	public GameObject carInUse;
	public GameObject spawnPointA;
	public GameObject spawnPointB;
	public GameObject wonUI;
	public GameObject lossUI;
	public GameObject[] starparticle;
	public Text LostTxt;
	public Text xpGainTxt;
	public Text ColecVDTxt;
	public Text ColecVDLostTxt;

	public Text starTxt;

	private GameObject playerCarA;
	private GameObject playerCarB;
	public GameObject canvasObj;
	public GameObject CarControl;
	public GameObject arrow;
	public AudioClip sound;
	private string levelstar;
	public Text Timer;
	private bool wonlose = false;
	/// <summary>
	/// Countdown step that StartTimer reads and then decrements: 3, 2, 1 and 0 show text, and
	/// values below 0 clear it.
	/// </summary>
	private int timerTime = 3;

	private int star;

	public VehicleController vehicleController;

	public GameObject lightGLow;

	void Awake()
	{
		int i = 0;
        PlayerPrefs.SetInt("starHit", 0);

		foreach (GameObject car in _cars) 
		{
			// The matching car name selects the prefab, and its index i builds the FuelPP and
			// DamagePP key names, e.g. "FuelPP0" for the first entry.
			if (car.name == PlayerPrefs.GetString("carChoice")) {
				carInUse = car;

				PlayerPrefs.SetString("FuelPP", "FuelPP"+i.ToString());
				PlayerPrefs.SetString("DamagePP", "DamagePP"+i.ToString());
			}
			i++;
		}
		playerCarA = Instantiate (carInUse, spawnPointA.transform.position, spawnPointA.transform.rotation);
		carInUse = playerCarA;
		carInUse.name = "myplayer";
		// This is added before the rival is cloned, so Instantiate copies the component onto the
		// rival as well.
		playerCarA.AddComponent<HitAndRun10>();
		playerCarA.GetComponent<Customizations> ().enabled = false;

		// The rival is cloned from the spawned player car, because carInUse now points to it.
		playerCarB = Instantiate (carInUse, spawnPointB.transform.position, spawnPointB.transform.rotation);
		carInUse = playerCarB;
		carInUse.name = "aiplayer";
		// The rival ignores player input; StartTimer enables VehicleRandomInput on it at GO.
		playerCarB.GetComponent<VehicleStandardInput> ().enabled = false;
		MeshRenderer rivalBody = playerCarB.gameObject.transform.Find("CarBody").GetComponent<MeshRenderer> ();
		// Each RGB channel is random in 0..1 with full alpha, set on this body's own material
		// instance.
		rivalBody.material.SetColor ("_Color", new Color (UnityEngine.Random.Range (0.0f, 1.0f), UnityEngine.Random.Range (0.0f, 1.0f), UnityEngine.Random.Range (0.0f, 1.0f), 1.0f));
		playerCarB.GetComponent<Customizations> ().enabled = false;


		// Both path lookups rely on the names just assigned to the two cars.
		lightGLow = GameObject.Find ("myplayer/White_glow");
		lightGLow.SetActive (false);

		lightGLow = GameObject.Find ("aiplayer/White_glow");
		lightGLow.SetActive (false);

        if (gameObject.GetComponent<AudioSource>() == null)
        {
            gameObject.AddComponent<AudioSource>();

            gameObject.GetComponent<AudioSource>().clip = sound;
            gameObject.GetComponent<AudioSource>().Stop();
        }

		vehicleController = GameObject.Find("myplayer").GetComponent<VehicleController>();
	}

	void Start()
	{
		levelstar = PlayerPrefs.GetString("StarLevel");

		// Five calls at 0, 1, 2, 3 and 3.2 s show 3, 2, 1, GO and then clear the text. CarControl
		// turns on only at the last call, 0.2 s after the rival starts.
		StartTimer ();
		Invoke ("StartTimer", 1.0f);
		Invoke ("StartTimer", 2.0f);
		Invoke ("StartTimer", 3.0f);
		Invoke ("StartTimer", 3.2f);
	}

	// Update is called once per frame
	void Update()
	{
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

	public void ShowADNow()
	{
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


	public void Won()
	{
		if (wonlose) {
			return;
		}
		wonlose = true;

		// World Settings
		CarControl.SetActive (false);
		Destroy (GameObject.Find ("myplayer"));
		Destroy (GameObject.Find ("aiplayer"));

		fuelDamageObject.SetActive (true);

		// LevelComp rises one threshold per win: below 1 goes to 1, below 5 to 5 and below 20 to
		// 20, e.g. 3 becomes 5. A value of 20 or more stays.
		if(PlayerPrefs.GetInt ("LevelComp") < 1)
		{
			PlayerPrefs.SetInt ("LevelComp", 1);
		}
		else if(PlayerPrefs.GetInt ("LevelComp") < 5)
		{
			PlayerPrefs.SetInt ("LevelComp", 5);
		}
		else if(PlayerPrefs.GetInt ("LevelComp") < 20)
		{
			PlayerPrefs.SetInt ("LevelComp", 20);
		}

		star = PlayerPrefs.GetInt("starHit");
		PlayerPrefs.SetInt("WinTotal", PlayerPrefs.GetInt ("WinTotal")+1);
		PlayerPrefs.SetInt ("EarnedVDollar", PlayerPrefs.GetInt ("EarnedVDollar") + 500);

		// This level's star digit sits at index 9, and a '9' at index 10 becomes '0' when the
		// digit is written. The digit is replaced only when it is '0' or less than star, e.g. the
		// pair "09" with star 3 becomes "30" and "21" with star 1 stays. The string needs 11
		// characters and a digit at index 9, or these lookups throw.
		if(levelstar[9] == '0' && levelstar[10] == '9')
		{
			levelstar = levelstar.Remove(9, 1);
			levelstar = levelstar.Insert(9, star.ToString());
			levelstar = levelstar.Remove(10, 1);
			levelstar = levelstar.Insert(10,"0");
			PlayerPrefs.SetString("StarLevel",levelstar);
		}
		else if(levelstar[9] == '0' && levelstar[10] != '9')
		{
			levelstar = levelstar.Remove(9, 1);
			levelstar = levelstar.Insert(9, star.ToString());
			PlayerPrefs.SetString("StarLevel",levelstar);
		}
		else if(int.Parse(levelstar[9].ToString())<star && levelstar[10] != '9')
		{
			levelstar = levelstar.Remove(9, 1);
			levelstar = levelstar.Insert(9, star.ToString());
			PlayerPrefs.SetString("StarLevel",levelstar);
		}
		else if(int.Parse(levelstar[9].ToString()) < star && levelstar[10] == '9')
		{
			levelstar = levelstar.Remove(9, 1);
			levelstar = levelstar.Insert(9, star.ToString());
			levelstar = levelstar.Remove(10, 1);
			levelstar = levelstar.Insert(10, "0");
			PlayerPrefs.SetString("StarLevel", levelstar);
		}

		wonUI.SetActive (true);
		Camera.main.transform.position = new Vector3 (1000, 1000, 1000);
		canvasObj.SetActive (false);
		Destroy (arrow);

		ColecVDTxt.text = PlayerPrefs.GetInt ("CollVD").ToString();

		// XP is 10, 6, 3 or 1 for 3, 2, 1 or 0 stars, with one Invoke per earned star at
		// half-second steps starting at 1 s.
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
		// Drops countdown calls still pending from Start so a later call cannot turn CarControl
		// back on after the loss.
		CancelInvoke ("StartTimer");

		CarControl.SetActive (false);
		fuelDamageObject.SetActive (true);
		Destroy (GameObject.Find ("myplayer"));
		Destroy (GameObject.Find ("aiplayer"));

		PlayerPrefs.SetInt ("EarnedVDollar", PlayerPrefs.GetInt ("EarnedVDollar") + 50);

		// Only the fuel and damage prefs set a message here; in every other case LostTxt keeps the
		// text it already has.
		if (PlayerPrefs.GetInt ("OutOfFuel") == 0) {
			LostTxt.text = "\"Out of Fuel. Please Refill from Garage\"";
		} 
		else if (PlayerPrefs.GetInt ("FullyDamage") == 0) {
			LostTxt.text = "\"Fully Damage. Please Repair from Garage\"";
		}

		ColecVDLostTxt.text = PlayerPrefs.GetInt ("CollVD").ToString();
		lossUI.SetActive (true);
		Camera.main.transform.position = new Vector3 (1000, 1000, 1000);
		canvasObj.SetActive (false);
		Destroy (GameObject.Find ("myplayer"));
		Destroy (arrow);
	}

	public void menu()
	{
		Application.LoadLevel("Scene2Main");
	}

	public void Restart()
	{
		Application.LoadLevel("Level10");
	}

	public void Garage()
	{
		if (PlayerPrefs.GetInt ("noAds") == 0) {
			// The ad is shown only while the stored noAds value is 0.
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
		// star1 to star3 use indices 0 to 2 of starparticle.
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
	/// Each call shows the current step and then decrements it. At 0 it shows GO and enables the
	/// rival's VehicleRandomInput, which the rival must carry; below 0 it clears the text and
	/// enables CarControl.
	/// </summary>
	public void StartTimer()
	{
		if(timerTime == 3)
		{
			Timer.text = "3";	
		}
		else if(timerTime == 2)
		{
			Timer.text = "2";	
		}
		else if(timerTime == 1)
		{
			Timer.text = "1";
		}
		else if(timerTime == 0)
		{
			Timer.text = "GO";
			playerCarB.GetComponent<VehicleRandomInput> ().enabled = true;
		}
		else 
		{
			Timer.text = string.Empty;
			CarControl.SetActive (true);
		}
		timerTime--;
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
