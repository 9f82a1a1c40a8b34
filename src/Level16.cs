/*
 * Runs a single-car level that spawns the chosen car as myplayer with HitAndRun16 added. The level
 * ends through Won or Loss, and the shared wonlose flag lets only the first call apply. Won saves
 * stars and XP to PlayerPrefs and plays a delayed star reveal. Loss removes the player and the
 * objects named copCar, Cop_1 and Cop_2, then picks a reason message. Update also calls Loss when
 * the fuel bar empties, and the result buttons load other scenes, with Garage and next showing an
 * ad first unless noAds is nonzero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using EVP;

public class Level16 : MonoBehaviour {
	public GameObject fuelDamageObject;
	public VehicleFuelBar VFB;
	public GameObject[] _cars;
	public GameObject carInUse;
	public GameObject spawnPoint;
	public GameObject wonUI;
	public GameObject lossUI;
	public GameObject[] starparticle;
	public float time = 90;
	private GameObject playerCar;
	public Text LostTxt, xpGainTxt, ColecVDTxt, ColecVDLostTxt, starTxt;
	public GameObject canvasObj, CarControl, arrow;
	public AudioClip sound;
	string levelstar;
	bool AdShowWin;
	int star;
	bool wonlose;
	public Text Timer;
	bool oneTime2;
	public GameObject lightGLow;
	bool timeStartBool;
	public EVP.VehicleController vehicleController;

	void Awake () {
		int i = 0;
		PlayerPrefs.SetInt ("starHit", 0);

		// The index i of the matched prefab names the FuelPP and DamagePP keys. The last match
		// wins, and with no match the inspector-assigned carInUse is spawned.
		foreach (GameObject car in _cars) {
			if (car.name == PlayerPrefs.GetString ("carChoice")) { 
				carInUse = car;
				PlayerPrefs.SetString ("FuelPP", "FuelPP"+i);
				PlayerPrefs.SetString ("DamagePP", "DamagePP"+i);
			}
			i++;
		}
		// The root must be named myplayer before the glow and controller lookups below can find
		// it.
		playerCar = Instantiate(carInUse,spawnPoint.transform.position,spawnPoint.transform.rotation);
		carInUse = playerCar;
		carInUse.name = "myplayer";
		playerCar.AddComponent<HitAndRun16> ().enabled = true;
		playerCar.GetComponent<Customizations>().enabled = false;
		
		lightGLow = GameObject.Find ("myplayer/White_glow");
		lightGLow.SetActive (false);

		if (GetComponent<AudioSource> () == null) {
			gameObject.AddComponent<AudioSource> ();
			GetComponent<AudioSource> ().clip = sound;
			GetComponent<AudioSource> ().Stop ();
		}
		vehicleController = GameObject.Find("myplayer").GetComponent<EVP.VehicleController>();
	}
	
	void Start () {
		// There is no countdown here, and this script never enables CarControl.
		levelstar = PlayerPrefs.GetString ("StarLevel");
	}

	public void ShowADNow(){
		// Uses AppLovin first and Unity Ads second, preloading the next AppLovin interstitial
		// after either.
		if (AppLovin.HasPreloadedInterstitial ()) {
			AppLovin.ShowInterstitial ();
			AppLovin.PreloadInterstitial ();
		}
		else if(Advertisement.IsReady())
		{
			Advertisement.Show();
			AppLovin.PreloadInterstitial ();
		}
	}

	void Update () {
		// AdShowWin makes the out-of-fuel message and Loss fire only once.
		if (VFB.verticle.fillAmount == 0 && !AdShowWin) {
			AdShowWin = true;
			AndroidMessage.Create("Out of Fuel", "Please Refill from Garage");
			LostTxt.text = "\""+"Out of Fuel. Please Refill from Garage"+"\"";
			Loss ();
		}
		if (Input.GetKey(KeyCode.Escape))
		{
			Application.LoadLevel("Scene3Level");
		}
	}

	public void Won  () {
		if (wonlose)
			return;
		wonlose = true;
		fuelDamageObject.SetActive (true);
		// starHit is reset to 0 in Awake and read once here.
		star = PlayerPrefs.GetInt ("starHit");

		PlayerPrefs.SetInt ("WinTotal",PlayerPrefs.GetInt ("WinTotal") + 1);
		PlayerPrefs.SetInt ("EarnedVDollar",PlayerPrefs.GetInt ("EarnedVDollar") + 500);

		// Same rule as Level15, one position later. Index 15 is written when it is '0' or lower
		// than star, and a '9' at index 16 then becomes '0'. For example, '2' then '5' with star 3
		// becomes '3' then '5'. The string needs at least 17 characters.
		if (levelstar [15] == '0' && levelstar [16] == '9') {
			levelstar = levelstar.Remove (15, 1);
			levelstar = levelstar.Insert (15, star.ToString ());
			levelstar = levelstar.Remove (16, 1);
			levelstar = levelstar.Insert (16, "0");
			PlayerPrefs.SetString ("StarLevel", levelstar);
		} else if (levelstar [15] == '0' && levelstar [16] != '9') {
			levelstar = levelstar.Remove (15, 1);
			levelstar = levelstar.Insert (15, star.ToString ());
			PlayerPrefs.SetString ("StarLevel", levelstar);
		} else if (int.Parse(levelstar [15].ToString () ) < star && levelstar [16] != '9') {
			levelstar = levelstar.Remove (15, 1);
			levelstar = levelstar.Insert (15, star.ToString ());
			PlayerPrefs.SetString ("StarLevel", levelstar);
		} else if (int.Parse(levelstar [15].ToString () ) < star && levelstar [16] == '9') {
			levelstar = levelstar.Remove (15, 1);
			levelstar = levelstar.Insert (15, star.ToString ());
			levelstar = levelstar.Remove (16, 1);
			levelstar = levelstar.Insert (16, "0");
			PlayerPrefs.SetString ("StarLevel", levelstar);
		} 

		wonUI.SetActive (true);
		Camera.main.transform.position = new Vector3 (1000, 1000, 1000);
		canvasObj.SetActive (false);
		CarControl.SetActive (false);
		Destroy (GameObject.Find("myplayer"));
		Destroy (arrow);
		ColecVDTxt.text = PlayerPrefs.GetInt ("CollVD").ToString ();
		// XP rewards are 10, 6, 3 or 1 for 3, 2, 1 or 0 stars, with star reveals 0.5 seconds apart
		// from 1 second on.
		if (star == 3) {
			xpGainTxt.text = "10";
			PlayerPrefs.SetInt ("xP",PlayerPrefs.GetInt ("xP") + 10);
			Invoke ("star1", 1.0f);
			Invoke ("star2", 1.5f);
			Invoke ("star3", 2.0f);
		} else if (star == 2) {
			PlayerPrefs.SetInt ("xP",PlayerPrefs.GetInt ("xP") + 6);
			xpGainTxt.text = "6";
			Invoke ("star1", 1.0f);
			Invoke ("star2", 1.5f);
		} else if (star == 1) {
			PlayerPrefs.SetInt ("xP",PlayerPrefs.GetInt ("xP") + 3);
			xpGainTxt.text = "3";
			Invoke ("star1", 1.0f);
		} else if (star == 0) {
			PlayerPrefs.SetInt ("xP",PlayerPrefs.GetInt ("xP") + 1);
			xpGainTxt.text = "1";
		}
	}

	public void Loss  () {
		if (wonlose)
			return;
		wonlose = true;
		fuelDamageObject.SetActive (true);
		CarControl.SetActive (false);

		Destroy (GameObject.Find("copCar"));
		Destroy (GameObject.Find("Cop_1"));
		Destroy (GameObject.Find("Cop_2"));

		PlayerPrefs.SetInt ("EarnedVDollar",PlayerPrefs.GetInt ("EarnedVDollar") + 50);

		// OutOfFuel is checked first, then FullyDamage. "Try again" appears only when both are
		// nonzero.
		if (PlayerPrefs.GetInt ("OutOfFuel") == 0) {
			LostTxt.text = "\""+"Out of Fuel. Please Refill from Garage"+"\"";
		}
		else if (PlayerPrefs.GetInt ("FullyDamage") == 0) {
			LostTxt.text = "\""+"Fully Damage. Please Repair from Garage"+"\"";
		}
		else {
			LostTxt.text = "\""+"Try again"+"\"";
		}
		ColecVDLostTxt.text = PlayerPrefs.GetInt ("CollVD").ToString ();
		lossUI.SetActive (true);
		Camera.main.transform.position = new Vector3 (1000, 1000, 1000);
		canvasObj.SetActive (false);

		Destroy (GameObject.Find("myplayer"));
		Destroy (arrow);
	}

	public void menu () {
		Application.LoadLevel("Scene2Main");
	}

	public void Restart  () {
		Application.LoadLevel ("Level16");
	}

	public void Garage  () {
		// A missing noAds key reads as 0, so the ad is shown.
		if (PlayerPrefs.GetInt ("noAds") == 0) {
			ShowADNow ();
		}
		Application.LoadLevel ("Scene4CarShop");
	}

	public void next  () {
		if (PlayerPrefs.GetInt ("noAds") == 0) {
			ShowADNow ();
		}
		Application.LoadLevel ("Scene3Level");
	}

	public void star1  () {
		starTxt.text = "★ ☆ ☆";
		starparticle [0].SetActive (true);
		GetComponent<AudioSource> ().PlayOneShot (sound);
	}
	public void star2  () {
		starTxt.text = "★ ★ ☆";
		starparticle [1].SetActive (true);
		GetComponent<AudioSource> ().PlayOneShot (sound);
	}
	public void star3  () {
		starTxt.text = "★ ★ ★";
		starparticle [2].SetActive (true);
		GetComponent<AudioSource> ().PlayOneShot (sound);
	}

	public void HomeBtn () {
		Application.LoadLevel ("Scene2Main");
	}
	/// <summary>
	/// Wheels 0 and 1 take drive and wheels 2 and 3 take steer, so at least four wheels are needed.
	/// </summary>
	public void FourByFour( bool newValue )
	{
		vehicleController.wheels[0].drive = newValue;
		vehicleController.wheels[1].drive = newValue;
	}
	public void FourByFourSteering( bool newValue )
	{
		vehicleController.wheels[2].steer = newValue;
		vehicleController.wheels[3].steer = newValue;
	}
}
