/*
 * Runs a single-car level. Awake spawns the saved carChoice prefab at spawnPoint as myplayer,
 * records its index in FuelPP and DamagePP, and caches its vehicle controller. The public rockFall
 * methods spawn random rock prefabs at fixed points, and rockFall4 chains itself to drop a short
 * burst. Won and Loss share the wonlose flag, so only the first call ends the level; it then
 * updates PlayerPrefs, shows the result panel and removes the car. Update calls Loss once when the
 * fuel bar empties. The other methods load scenes, with an ad before the garage and next scenes
 * unless noAds is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level6 : MonoBehaviour
{
	private bool AdShowWin;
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
	private GameObject playerCar;
	public GameObject canvasObj;
	public GameObject CarControl;
	public GameObject arrow;
	public AudioClip sound;
	private string levelstar;
	private int star;
	private bool wonlose;
	public Text Timer;
	private bool oneTime2;

	public GameObject[] rock;
	public GameObject[] spawnPointRock;
	/// <summary>
	/// Counts rocks dropped by rockFall4 and is never reset, so only the first chain repeats; later
	/// calls drop one rock each.
	/// </summary>
	private int countRock;
	public EVP.VehicleController vehicleController;
    public GameObject lightGLow;

    private   void Awake ()
	{
		int _count = 0;
		PlayerPrefs.SetInt ("starHit", 0);
		
		// Matching as in Level5: the matched prefab's array index becomes the suffix of the FuelPP
		// and DamagePP values.
		foreach (var car in _cars) {
			if (car.name == PlayerPrefs.GetString ("carChoice")) {
				carInUse = car;
				PlayerPrefs.SetString ("FuelPP", "FuelPP" + _count.ToString ());
				PlayerPrefs.SetString ("DamagePP", "DamagePP" + _count.ToString ());
			}
			_count++;
		}
		playerCar = Instantiate (carInUse, spawnPoint.transform.position, spawnPoint.transform.rotation); 
		carInUse = playerCar;
		carInUse.name = "myplayer";


		// Customizations is switched off on the spawned car, and its White_glow child is hidden
		// below.
		playerCar.AddComponent<HitAndRun6> ().enabled = true;
        playerCar.GetComponent<Customizations>().enabled = false;
        lightGLow = GameObject.Find("myplayer/White_glow");
        lightGLow.SetActive(false);

        if (GetComponent<AudioSource>() == null) {
			gameObject.AddComponent<AudioSource>();
			GetComponent<AudioSource>().clip = sound;
			GetComponent<AudioSource>().Stop();
		}
        vehicleController = GameObject.Find("myplayer").GetComponent<EVP.VehicleController>();
    }

	void Start ()
	{
        levelstar = PlayerPrefs.GetString ("StarLevel");
	}


	public void ShowADNow() {
		if( AppLovin.HasPreloadedInterstitial() )
		{
			AppLovin.ShowInterstitial();
			AppLovin.PreloadInterstitial();
		}
		else if (UnityEngine.Advertisements.Advertisement.IsReady ()) {
			UnityEngine.Advertisements.Advertisement.Show ();
			AppLovin.PreloadInterstitial();
		}
	}

	void Update ()
	{
		// Fires only on the first frame the fuel bar is exactly zero; AdShowWin blocks repeats.
		if (VFB.verticle.fillAmount == 0 && !AdShowWin) {
			AdShowWin = true;
			AndroidMessage.Create ("Out of Fuel", "Please Refill from Garage");
			LostTxt.text = "\"Out of Fuel. Please Refill from Garage\"";
			Loss ();
		}
		if (Input.GetKey (KeyCode.Escape)) {
			Application.LoadLevel ("Scene3Level");
		}
	}

	/// <summary>
	/// Picks rock 0, 1 or 2, since integer Random.Range excludes 3, so rock needs at least three
	/// entries. rockFall2 and rockFall3 do the same at spawn points 1 and 2.
	/// </summary>
	public void rockFall ()
	{
		int _rocknumber = Random.Range (0, 3);
		Instantiate (rock [_rocknumber], spawnPointRock [0].transform.position, spawnPointRock [0].transform.rotation);
	}

	public void rockFall2 ()
	{
		int _rocknumber = Random.Range (0, 3);
		Instantiate (rock [_rocknumber], spawnPointRock [1].transform.position, spawnPointRock [1].transform.rotation);
	}

	public void rockFall3 ()
	{
		int _rocknumber = Random.Range (0, 3);
		Instantiate (rock [_rocknumber], spawnPointRock [2].transform.position, spawnPointRock [2].transform.rotation);
	}

	/// <summary>
	/// Each call drops one rock at point 3, shifted by a whole-number x offset from -5 to 4. It
	/// reschedules itself 0.5 seconds later while countRock is below 4, so the first call yields
	/// four rocks over 1.5 seconds.
	/// </summary>
	public void rockFall4 ()
	{
		int _rocknumber = Random.Range (0, 3);
		Instantiate (rock [_rocknumber], spawnPointRock [3].transform.position + new Vector3 (Random.Range (-5, 5), 0, 0), spawnPointRock [3].transform.rotation);
		countRock++;
		if (countRock < 4) {
			Invoke ("rockFall4", 0.5f);
		}

	}
		

	public void Won ()
	{
		
		if (wonlose == true)
			return;
		wonlose = true;
		fuelDamageObject.SetActive (true);
		star = PlayerPrefs.GetInt ("starHit");
		PlayerPrefs.SetInt ("WinTotal", PlayerPrefs.GetInt ("WinTotal") + 1);
		PlayerPrefs.SetInt ("EarnedVDollar", PlayerPrefs.GetInt ("EarnedVDollar") + 500);
		// Same star update as Level5, but on indices 5 and 6, so StarLevel needs seven characters.
		// Example: ".....09" with star 3 becomes ".....30".
		if (levelstar [5] == '0' && levelstar [6] == '9') {
			levelstar = levelstar.Remove (5, 1);
			levelstar = levelstar.Insert (5, star.ToString ());
			levelstar = levelstar.Remove (6, 1);
			levelstar = levelstar.Insert (6, "0");
			PlayerPrefs.SetString ("StarLevel", levelstar);
		} else if (levelstar [5] == '0' && levelstar [6] != '9') {
			levelstar = levelstar.Remove (5, 1);
			levelstar = levelstar.Insert (5, star.ToString ());
			PlayerPrefs.SetString ("StarLevel", levelstar);
		} else if (int.Parse (levelstar [5].ToString ()) < star && levelstar [6] != '9') {
			levelstar = levelstar.Remove (5, 1);
			levelstar = levelstar.Insert (5, star.ToString ());
			PlayerPrefs.SetString ("StarLevel", levelstar);
		} else if (int.Parse (levelstar [5].ToString ()) < star && levelstar [6] == '9') {
			levelstar = levelstar.Remove (5, 1);
			levelstar = levelstar.Insert (5, star.ToString ());
			levelstar = levelstar.Remove (6, 1);
			levelstar = levelstar.Insert (6, "0");
			PlayerPrefs.SetString ("StarLevel", levelstar);
		}
		wonUI.SetActive (true);
		Camera.main.transform.position = new Vector3 (1000, 1000, 1000);
		canvasObj.SetActive (false);
		CarControl.SetActive (false);
		Destroy (GameObject.Find ("myplayer"));
		Destroy (arrow);
		ColecVDTxt.text = PlayerPrefs.GetInt ("CollVD").ToString ();
		// XP by stars: 3 gives 10, 2 gives 6, 1 gives 3 and 0 gives 1. The reveals run at 1, 1.5
		// and 2 seconds.
		if (star == 3) {
			xpGainTxt.text = "10";
			PlayerPrefs.SetInt ("xP", PlayerPrefs.GetInt ("xP") + 10);
			Invoke ("star1", 1);
			Invoke ("star2", 1.5f);
			Invoke ("star3", 2f);
		} else if (star == 2) {
			xpGainTxt.text = "6";
			PlayerPrefs.SetInt ("xP", PlayerPrefs.GetInt ("xP") + 6);
			Invoke ("star1", 1);
			Invoke ("star2", 1.5f);
		} else if (star == 1) {
			xpGainTxt.text = "3";
			PlayerPrefs.SetInt ("xP", PlayerPrefs.GetInt ("xP") + 3);
			Invoke ("star1", 1);
		} else if (star == 0) {
			xpGainTxt.text = "1";
			PlayerPrefs.SetInt ("xP", PlayerPrefs.GetInt ("xP") + 1);
		}
	}

	public void Loss ()
	{
	
		if (wonlose == true)
			return;
		wonlose = true;
		fuelDamageObject.SetActive (true);
		CarControl.SetActive (false);
		// GameObject.Find returns one object per name, so only the first match of each name is
		// destroyed.
		Destroy (GameObject.Find ("copCar"));
		Destroy (GameObject.Find ("Cop_1"));
		Destroy (GameObject.Find ("Cop_2"));
		PlayerPrefs.SetInt ("EarnedVDollar", PlayerPrefs.GetInt ("EarnedVDollar") + 50);

		// When both flags are nonzero, "Try again" replaces any text already set, including the
		// fuel message from Update.
		if (PlayerPrefs.GetInt ("OutOfFuel") == 0) {
			LostTxt.text = "\"Out of Fuel. Please Refill from Garage\"";
		} else if (PlayerPrefs.GetInt ("FullyDamage") == 0) {
			LostTxt.text = "\"Fully Damage. Please Repair from Garage\"";
		} else {
			LostTxt.text = "\"Try again\"";
		}
	
		ColecVDLostTxt.text = PlayerPrefs.GetInt ("CollVD").ToString ();
		lossUI.SetActive (true);
		Camera.main.transform.position = new Vector3 (1000, 1000, 1000);
		canvasObj.SetActive (false);
		Destroy (GameObject.Find ("myplayer"));
		Destroy (arrow);
	}

	public void menu ()
	{
		Application.LoadLevel ("Scene2Main");
	}

	public void Restart ()
	{
		Application.LoadLevel ("Level6");
	}

	public void Garage ()
	{
		// The ad is skipped when noAds is nonzero; the garage scene loads either way.
		if (PlayerPrefs.GetInt ("noAds") == 0) {
			ShowADNow ();
		}
		Application.LoadLevel ("Scene4CarShop");
	}

	public void next ()
	{
		if (PlayerPrefs.GetInt ("noAds") == 0) {
			ShowADNow ();
		}
		Application.LoadLevel ("Scene3Level");

	}

	/// <summary>
	/// Each star method sets the star line, activates its particle object and plays the clip.
	/// </summary>
	public void star1 ()
	{
		starTxt.text = "★ ☆ ☆";
		starparticle [0].SetActive (true);
		GetComponent<AudioSource>().PlayOneShot (sound);

	}

	public void star2 ()
	{
		starTxt.text = "★ ★ ☆";
		starparticle [1].SetActive (true);
		GetComponent<AudioSource>().PlayOneShot (sound);

	}

	public void star3 ()
	{
		starTxt.text = "★ ★ ★";
		starparticle [2].SetActive (true);
		GetComponent<AudioSource>().PlayOneShot (sound);

	}

	public void HomeBtn ()
	{
		Application.LoadLevel ("Scene2Main");
	}

    /// <summary>
    /// Toggles drive on wheels 0 and 1; FourByFourSteering below does the same for steering on
    /// wheels 2 and 3.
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
