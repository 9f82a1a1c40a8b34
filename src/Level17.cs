/*
 * Runs one driving level. Awake spawns the car chosen in PlayerPrefs, and Update ends the run when
 * the fuel bar empties. Won or Loss writes rewards to PlayerPrefs and swaps the play UI for a
 * result panel; they share the wonlose flag, so only the first of them to be called takes effect.
 * Won takes its star count from the "starHit" pref, which Awake zeroes, and shows the stars
 * through delayed star1 to star3 calls. Button handlers load other scenes, showing an ad first
 * when "noAds" is 0.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using EVP;

public class Level17 : MonoBehaviour
{

	/// <summary>
	/// Set the first time Update sees an empty fuel bar, so the out-of-fuel message and Loss run
	/// only once.
	/// </summary>
	bool AdShowWin;
	public GameObject fuelDamageObject;
	public VehicleFuelBar VFB;
	public GameObject[] _cars;
	public GameObject carInUse;
	public GameObject spawnPoint;
	public GameObject wonUI, lossUI;
	public GameObject[] starparticle;
	public float time = 90;
	public Text LostTxt;
	public Text xpGainTxt;
	public Text ColecVDTxt;
	public Text ColecVDLostTxt;
	public Text starTxt;
	GameObject  playerCar;
	public GameObject canvasObj;
	public GameObject CarControl;
	public GameObject arrow;
	public AudioClip sound;
	string levelstar;
	int star;
	bool wonlose;
	public Text Timer;
	bool oneTime2;
	public GameObject lightGLow;

	bool timeStartBool;

	void Awake(){
	
		// Zeroed before play so that Won reads only the stars earned in this run.
		PlayerPrefs.SetInt ("starHit", 0);
		int i = 0;

		// The index of the matching car names its per-car keys; for example, a match at the third
		// entry stores "FuelPP2" and "DamagePP2". With no match, carInUse keeps its inspector
		// value.
		foreach (GameObject car in _cars) {
			if (car.name == PlayerPrefs.GetString ("carChoice")) {
				carInUse = car;
				PlayerPrefs.SetString("FuelPP","FuelPP"+i.ToString());
				PlayerPrefs.SetString("DamagePP","DamagePP"+i.ToString());
			}
			i++;
		}

			playerCar = Instantiate (carInUse, spawnPoint.transform.position, spawnPoint.transform.rotation);


		carInUse = playerCar;
		// Later GameObject.Find calls in Awake, Won and Loss locate the spawned car by this name,
		// including the "myplayer/White_glow" child path.
		carInUse.name = "myplayer";
		playerCar.AddComponent<HitAndRun17>().enabled=true;
		playerCar.GetComponent<Customizations>().enabled=false;
		lightGLow = GameObject.Find ("myplayer/White_glow");
		lightGLow.SetActive (false);

			// star1 to star3 play through this AudioSource, so one is added when the object lacks
			// it.
			if (GetComponent<AudioSource> () == null) {
				gameObject.AddComponent<AudioSource> ();
				GetComponent<AudioSource> ().clip = sound;
				GetComponent<AudioSource> ().Stop ();
			}

		vehicleController = GameObject.Find ("myplayer").GetComponent<VehicleController> ();
	}
	void Start(){
		levelstar=PlayerPrefs.GetString ("StarLevel");

	}


	public void ShowADNow(){
		if (AppLovin.HasPreloadedInterstitial ()) {
			AppLovin.ShowInterstitial();
			AppLovin.PreloadInterstitial();
		} else {
			if (Advertisement.IsReady ()) {
				Advertisement.Show ();
				AppLovin.PreloadInterstitial();
			}
		}
	}

	void Update(){

		// The comparison is exact, so the run ends only when fillAmount reaches 0.
		if (VFB.verticle.fillAmount == 0 && !AdShowWin) {
			AdShowWin = true;
			AndroidMessage.Create ("Out of Fuel", "Please Refill from Garage");
			LostTxt.text = "\"Out of Fuel. Please Refill from Garage\"";;
			Loss ();
		}

		if (Input.GetKey (KeyCode.Escape)) {
			Application.LoadLevel ("Scene3Level");
		}
	}





	public void Won(){
		if(wonlose)return;

		wonlose = true;
		fuelDamageObject.SetActive (true);
		star = PlayerPrefs.GetInt ("starHit");
		PlayerPrefs.SetInt("WinTotal",(PlayerPrefs.GetInt("WinTotal")+1));

		PlayerPrefs.SetInt("EarnedVDollar",(PlayerPrefs.GetInt("EarnedVDollar")+500));

		// The best star count is kept as one digit at index 16 of StarLevel. A '0' there is always
		// replaced; otherwise it is replaced only when this run scored more. A '9' at index 17 is
		// set to '0' in either case. For example, with "0" and "9" there and star 2, the two
		// characters become "2" and "0".
		if (levelstar[16]=='0' && levelstar[17]=='9') {
			
			levelstar=levelstar.Remove (16,1);
			levelstar=levelstar.Insert (16,star.ToString());
			
			levelstar=levelstar.Remove (17,1);
			levelstar=levelstar.Insert (17,"0");
			PlayerPrefs.SetString ("StarLevel",levelstar);
		} else if (levelstar[16]=='0' && levelstar[17]!='9') {
			levelstar=levelstar.Remove (16,1);
			levelstar=levelstar.Insert (16, star.ToString());
			PlayerPrefs.SetString ("StarLevel",levelstar);
		}else if (int.Parse(levelstar[16].ToString()) < star && levelstar[17]!='9') {
			levelstar=levelstar.Remove (16,1);
			levelstar=levelstar.Insert (16, star.ToString());
			PlayerPrefs.SetString ("StarLevel",levelstar);
		}else if (int.Parse(levelstar[16].ToString()) < star && levelstar[17]=='9') {
			levelstar=levelstar.Remove (16,1);
			levelstar=levelstar.Insert (16, star.ToString());
			
			levelstar=levelstar.Remove (17,1);
			levelstar=levelstar.Insert (17,"0");
			PlayerPrefs.SetString ("StarLevel",levelstar);
		}


		wonUI.SetActive (true);
		// Moves the main camera far from the level while the result panel shows.
		Camera.main.transform.position = new Vector3 (1000, 1000, 1000);
		canvasObj.SetActive (false);
		CarControl.SetActive (false);
		Destroy (GameObject.Find("myplayer"));
		Destroy (arrow);

		ColecVDTxt.text =PlayerPrefs.GetInt("CollVD").ToString();
		// XP awarded per star count is 10, 6, 3 or 1; staggered Invoke calls reveal one star at 1,
		// 1.5 and 2 seconds.
		if (star == 3) {
			xpGainTxt.text = "10";
			PlayerPrefs.SetInt("xP",PlayerPrefs.GetInt("xP")+10);
			Invoke ("star1", 1f);
			Invoke ("star2", 1.5f);
			Invoke ("star3", 2f);
		} else if (star == 2) {
			PlayerPrefs.SetInt("xP",PlayerPrefs.GetInt("xP")+6);
			xpGainTxt.text = "6";
			Invoke ("star1", 1f);
			Invoke ("star2", 1.5f);

		} else if (star == 1) {
			PlayerPrefs.SetInt("xP",PlayerPrefs.GetInt("xP")+3);
			xpGainTxt.text = "3";
			Invoke ("star1", 1f);
		} else if (star == 0) {
			PlayerPrefs.SetInt("xP",PlayerPrefs.GetInt("xP")+1);
			xpGainTxt.text = "1";
		}
	}
	public void Loss(){
		if(wonlose)return;
		wonlose = true;
		fuelDamageObject.SetActive (true);
		CarControl.SetActive (false);
		Destroy (GameObject.Find ("copCar"));
			Destroy (GameObject.Find ("Cop_1"));
		Destroy (GameObject.Find ("Cop_2"));


		PlayerPrefs.SetInt("EarnedVDollar",(PlayerPrefs.GetInt("EarnedVDollar")+50));

		// The message depends on the OutOfFuel and FullyDamage prefs and replaces any text set
		// before Loss was called.
		if (PlayerPrefs.GetInt("OutOfFuel")==0) {
			LostTxt.text = "\"Out of Fuel. Please Refill from Garage\"";
		}else if (PlayerPrefs.GetInt("FullyDamage")==0) {
			LostTxt.text = "\"Fully Damage. Please Repair from Garage\"";
		} else {
			LostTxt.text = "\"Try again\"";
		}

	
		ColecVDLostTxt.text = PlayerPrefs.GetInt("CollVD").ToString();


		lossUI.SetActive (true);
		Camera.main.transform.position = new Vector3 (1000, 1000, 1000);
		canvasObj.SetActive (false);
		Destroy (GameObject.Find("myplayer"));
		Destroy (arrow);
	}
	public void menu(){
		Application.LoadLevel ("Scene2Main");
	}
	public void Restart(){
		Application.LoadLevel ("Level17");
	}
	public void Garage(){

		// An ad is attempted only when the "noAds" pref is 0; the scene loads either way.
		if (PlayerPrefs.GetInt("noAds")==0) {
			ShowADNow();
		}

		Application.LoadLevel ("Scene4CarShop");
	}
	public void next(){

		if (PlayerPrefs.GetInt("noAds")==0) {
			ShowADNow();
		}

		Application.LoadLevel ("Scene3Level");
	}

	public void star1(){
		starTxt.text = "★ ☆ ☆";
		starparticle[0].SetActive(true);
		GetComponent<AudioSource> ().PlayOneShot (sound);
	}
	public void star2(){
		starTxt.text = "★ ★ ☆";
		starparticle[1].SetActive(true);
		GetComponent<AudioSource> ().PlayOneShot (sound);
	}
	public void star3(){
		starTxt.text = "★ ★ ★";
	starparticle[2].SetActive(true);
		GetComponent<AudioSource> ().PlayOneShot (sound);

	}
	public void HomeBtn(){
		Application.LoadLevel ("Scene2Main");
	}

	public VehicleController vehicleController;
	/// <summary>
	/// Sets drive on wheels 0 and 1 of the spawned car's controller.
	/// </summary>
	public void FourByFour(bool newValue)
	{
		vehicleController.wheels[0].drive = newValue;
		vehicleController.wheels[1].drive = newValue;
	}

	/// <summary>
	/// Sets steering on wheels 2 and 3.
	/// </summary>
	public void FourByFourSteering(bool newValue)
	{
		vehicleController.wheels[2].steer = newValue;
		vehicleController.wheels[3].steer = newValue;
	}

}
