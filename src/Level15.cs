/*
 * Runs a two-car race. Awake spawns the chosen car as the player and a recolored clone as the
 * rival, and Start runs a countdown that releases the rival and then the player's controls. Won
 * and Loss share the wonlose flag, so only the first outcome is applied. Either one removes the
 * cars, updates PlayerPrefs and shows a result screen whose buttons load other scenes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using EVP;

public class Level15 : MonoBehaviour {
	public GameObject fuelDamageObject;
	public VehicleFuelBar VFB;
	public GameObject[] _cars;
	public GameObject carInUse;
	public GameObject spawnPointA;
	public GameObject spawnPointB;
	public GameObject wonUI;
	public GameObject lossUI;
	public GameObject[] starparticle;
	private GameObject playerCarA;
	private GameObject playerCarB;
	public Text LostTxt, xpGainTxt, ColecVDTxt, ColecVDLostTxt, starTxt;
	public GameObject canvasObj, CarControl, arrow;
	public AudioClip sound;
	/// <summary>
	/// StarLevel string read in Start. Won compares character 14 with the new star count and checks
	/// character 15 for '9'.
	/// </summary>
	string levelstar;
	bool AdShowWin;
	public Text Timer;
	/// <summary>
	/// Starts at 3 and is decremented by each StartTimer call, going negative after the last one.
	/// </summary>
	int timerTime = 3;
	bool wonlose;
	int star;
	public EVP.VehicleController vehicleController;
	public GameObject lightGLow;

	void Awake () {
		int i = 0;
		PlayerPrefs.SetInt ("starHit", 0);

		// The index i of the prefab matching carChoice names the fuel and damage keys. For
		// example, a match at index 2 stores FuelPP2 and DamagePP2. The last match wins; with no
		// match, the inspector-assigned carInUse is spawned.
		foreach (GameObject car in _cars) {
			if (car.name == PlayerPrefs.GetString ("carChoice")) { 
				carInUse = car;
				PlayerPrefs.SetString ("FuelPP", "FuelPP"+i);
				PlayerPrefs.SetString ("DamagePP", "DamagePP"+i);
			}
			i++;
		}
		// The names myplayer and aiplayer are used by the Find calls below and by Level15WinLost,
		// so they must be set first.
		playerCarA = Instantiate(carInUse,spawnPointA.transform.position,spawnPointA.transform.rotation);
		carInUse = playerCarA;
		carInUse.name = "myplayer";
		playerCarA.AddComponent<HitAndRun15> ();
		playerCarA.GetComponent<Customizations>().enabled = false;

		// B is cloned from the live A instance, not the prefab, so it starts with whatever was
		// added to or disabled on A.
		playerCarB = Instantiate(carInUse,spawnPointB.transform.position,spawnPointB.transform.rotation);
		carInUse = playerCarB;
		carInUse.name = "aiplayer";
		playerCarB.GetComponent<EVP.VehicleStandardInput>().enabled = false;

		MeshRenderer rivalBody = playerCarB.gameObject.transform.Find ("CarBody").GetComponent<MeshRenderer> ();
		// Using material rather than sharedMaterial gives the rival its own copy, so the random
		// tint changes only this car.
		rivalBody.material.SetColor ("_Color", new Color (Random.Range (0.0f, 1.0f), Random.Range (0.0f, 1.0f), Random.Range (0.0f, 1.0f), 1.0f));

		playerCarB.GetComponent<Customizations>().enabled = false;

		lightGLow = GameObject.Find ("myplayer/White_glow");
		lightGLow.SetActive (false);

		lightGLow = GameObject.Find ("aiplayer/White_glow");
		lightGLow.SetActive (false);

		// The star methods pass sound to PlayOneShot, so they don't depend on the clip assigned
		// here.
		if (GetComponent<AudioSource> () == null) {
			gameObject.AddComponent<AudioSource> ();
			GetComponent<AudioSource> ().clip = sound;
			GetComponent<AudioSource> ().Stop ();
		}
		vehicleController = GameObject.Find("myplayer").GetComponent<EVP.VehicleController>();
	}
	
	void Start () {
	
		levelstar = PlayerPrefs.GetString ("StarLevel");

		StartTimer();
		// Calls run at 0, 1, 2, 3 and 3.2 seconds. timerTime values 3, 2 and 1 show digits, 0
		// shows GO and enables the rival's random input, and -1 clears the text and enables
		// CarControl.
		Invoke ("StartTimer", 1.0f);
		Invoke ("StartTimer", 2.0f);
		Invoke ("StartTimer", 3.0f);
		Invoke ("StartTimer", 3.2f);
	}

	public void ShowADNow(){
		// Uses a preloaded AppLovin interstitial if there is one, otherwise Unity Ads if ready,
		// then requests the next preload. If neither is available, nothing is shown.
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
		// AdShowWin makes this run once rather than every frame while the bar is empty.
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
		CarControl.SetActive (false);
		Destroy (GameObject.Find("myplayer"));
		Destroy (GameObject.Find("aiplayer"));
		fuelDamageObject.SetActive (true);
		star = PlayerPrefs.GetInt ("starHit");

		PlayerPrefs.SetInt ("WinTotal",PlayerPrefs.GetInt ("WinTotal") + 1);
		PlayerPrefs.SetInt ("EarnedVDollar",PlayerPrefs.GetInt ("EarnedVDollar") + 500);

		// Writes the star count at index 14 only when the saved digit is '0' or lower than star,
		// so a better saved result is kept. When it writes and index 15 is '9', that becomes '0'.
		// For example, '1' then '9' with star 3 becomes '3' then '0'. The string needs at least 16
		// characters.
		if (levelstar [14] == '0' && levelstar [15] == '9') {
			levelstar = levelstar.Remove (14, 1);
			levelstar = levelstar.Insert (14, star.ToString ());
			levelstar = levelstar.Remove (15, 1);
			levelstar = levelstar.Insert (15, "0");
			PlayerPrefs.SetString ("StarLevel", levelstar);
		} else if (levelstar [14] == '0' && levelstar [15] != '9') {
			levelstar = levelstar.Remove (14, 1);
			levelstar = levelstar.Insert (14, star.ToString ());
			PlayerPrefs.SetString ("StarLevel", levelstar);
		} else if (int.Parse(levelstar [14].ToString () ) < star && levelstar [15] != '9') {
			levelstar = levelstar.Remove (14, 1);
			levelstar = levelstar.Insert (14, star.ToString ());
			PlayerPrefs.SetString ("StarLevel", levelstar);
		} else if (int.Parse(levelstar [14].ToString () ) < star && levelstar [15] == '9') {
			levelstar = levelstar.Remove (14, 1);
			levelstar = levelstar.Insert (14, star.ToString ());
			levelstar = levelstar.Remove (15, 1);
			levelstar = levelstar.Insert (15, "0");
			PlayerPrefs.SetString ("StarLevel", levelstar);
		} 

		wonUI.SetActive (true);
		Camera.main.transform.position = new Vector3 (1000, 1000, 1000);
		canvasObj.SetActive (false);
		Destroy (arrow);
		ColecVDTxt.text = PlayerPrefs.GetInt ("CollVD").ToString ();
		// XP rewards are 10, 6, 3 or 1 for 3, 2, 1 or 0 stars. The star reveals are invoked 0.5
		// seconds apart.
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
		// This stops a pending countdown call from re-enabling CarControl after the loss.
		CancelInvoke ("StartTimer");
		CarControl.SetActive (false);
		fuelDamageObject.SetActive (true);
		Destroy (GameObject.Find("myplayer"));
		Destroy (GameObject.Find("aiplayer"));

		PlayerPrefs.SetInt ("EarnedVDollar",PlayerPrefs.GetInt ("EarnedVDollar") + 50);

		// When both keys are nonzero, LostTxt keeps its current text.
		if (PlayerPrefs.GetInt ("OutOfFuel") == 0) {
			LostTxt.text = "\""+"Out of Fuel. Please Refill from Garage"+"\"";
		}else if (PlayerPrefs.GetInt ("FullyDamage") == 0) {
			LostTxt.text = "\""+"Fully Damage. Please Repair from Garage"+"\"";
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
		Application.LoadLevel ("Level15");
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

	public void StartTimer () { 
		if (timerTime == 3)
			Timer.text = "3";
		else if (timerTime == 2)
			Timer.text = "2";
		else if (timerTime == 1)
			Timer.text = "1";
		else if (timerTime == 0) {
			Timer.text = "GO";
			playerCarB.GetComponent<VehicleRandomInput> ().enabled = true;
		} else {
			Timer.text = string.Empty;
			CarControl.SetActive (true);
		}
		timerTime --;
	}

	/// <summary>
	/// Sets drive on wheels 0 and 1, and FourByFourSteering sets steer on wheels 2 and 3, so the
	/// controller needs at least four wheels.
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
