/*
 * Runs a driving level whose start point is picked by the "Level18Pos" pref: 0, 1 or 2 selects
 * spawnPoint1, spawnPoint2 or spawnPoint3. A reset button appears when play resumes from the
 * second or third point, and ResetMis returns the pref to 0. Awake spawns the car, and Update ends
 * the run on an empty fuel bar. Won or Loss is guarded by a shared flag, so only the first call
 * records rewards and the star digit in PlayerPrefs and shows the result panel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using EVP;

public class Level18 : MonoBehaviour
{

	bool AdShowWin;
	public GameObject fuelDamageObject;
	public VehicleFuelBar VFB;
	public GameObject[] _cars;
	public GameObject carInUse;
	public GameObject spawnPoint1,spawnPoint2,spawnPoint3;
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
	public GameObject resetBtn;

	bool timeStartBool;

	void Awake(){
		// Creates the key on first play so the checks below start from the first spawn point.
		if (!PlayerPrefs.HasKey ("Level18Pos")) {
			PlayerPrefs.SetInt("Level18Pos",0);
		}
		// The reset button is offered only when play would not start at spawnPoint1.
		if (PlayerPrefs.GetInt ("Level18Pos") == 1 || PlayerPrefs.GetInt ("Level18Pos") == 2) {
			resetBtn.SetActive(true);
		}
		// Cleared so Won counts only the stars from this run.
		PlayerPrefs.SetInt ("starHit", 0);
		int i = 0;

		// A matching car at index i points "FuelPP" and "DamagePP" at that car's keys; for
		// example, index 0 gives "FuelPP0".
		foreach (GameObject car in _cars) {
			if (car.name == PlayerPrefs.GetString ("carChoice")) {
				carInUse = car;
				PlayerPrefs.SetString("FuelPP","FuelPP"+i.ToString());
				PlayerPrefs.SetString("DamagePP","DamagePP"+i.ToString());
			}
			i++;
		}
		if (PlayerPrefs.GetInt ("Level18Pos") == 0) {
			playerCar = Instantiate (carInUse, spawnPoint1.transform.position, spawnPoint1.transform.rotation);
		} else if (PlayerPrefs.GetInt ("Level18Pos") == 1) 
		{
			playerCar = Instantiate (carInUse, spawnPoint2.transform.position, spawnPoint2.transform.rotation);
			}else if (PlayerPrefs.GetInt ("Level18Pos") == 2) {
			playerCar = Instantiate (carInUse, spawnPoint3.transform.position, spawnPoint3.transform.rotation);
			}

		carInUse = playerCar;
		// The name "myplayer" is how Find locates this car here and in Won and Loss, including its
		// "White_glow" child.
		carInUse.name = "myplayer";
		playerCar.AddComponent<HitAndRun18>().enabled=true;
		playerCar.GetComponent<Customizations>().enabled=false;
		lightGLow = GameObject.Find ("myplayer/White_glow");
		lightGLow.SetActive (false);

		// Created on demand because the star methods play their sound through this component.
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
	
		// Runs once, when the fuel image fill hits exactly 0; AdShowWin stops it from firing on
		// every later frame.
		if (VFB.verticle.fillAmount == 0 && !AdShowWin) {
			AdShowWin = true;
			AndroidMessage.Create ("Out of Fuel", "Please Refill from Garage");
			LostTxt.text = "\"Out of Fuel. Please Refill from Garage\"";;
			Loss ();
		}

		// Escape returns to the level-select scene at any time, even mid-run.
		if (Input.GetKey (KeyCode.Escape)) {
			Application.LoadLevel ("Scene3Level");
		}
	}




	public void Won(){
		if(wonlose)return;
		// Set before any rewards, so a later Loss or a second Won does nothing.
		wonlose = true;
		fuelDamageObject.SetActive (true);
		star = PlayerPrefs.GetInt ("starHit");
		PlayerPrefs.SetInt("WinTotal",(PlayerPrefs.GetInt("WinTotal")+1));

		PlayerPrefs.SetInt("EarnedVDollar",(PlayerPrefs.GetInt("EarnedVDollar")+500));

		// This level's best star count is the digit at index 17 of StarLevel, and index 18 is the
		// neighbouring digit. The star digit is written when it is '0' or lower than this run's
		// count, and a '9' at index 18 is then set to '0'. For example, "19" with star 3 becomes
		// "30", while "20" with star 1 is left unchanged.
		if (levelstar[17]=='0' && levelstar[18]=='9') {

			levelstar=levelstar.Remove (17,1);
			levelstar=levelstar.Insert (17,star.ToString());

			levelstar=levelstar.Remove (18,1);
			levelstar=levelstar.Insert (18,"0");
			PlayerPrefs.SetString ("StarLevel",levelstar);
		} else if (levelstar[17]=='0' && levelstar[18]!='9') {
			levelstar=levelstar.Remove (17,1);
			levelstar=levelstar.Insert (17, star.ToString());
			PlayerPrefs.SetString ("StarLevel",levelstar);
		}else if (int.Parse(levelstar[17].ToString()) < star && levelstar[18]!='9') {
			levelstar=levelstar.Remove (17,1);
			levelstar=levelstar.Insert (17, star.ToString());
			PlayerPrefs.SetString ("StarLevel",levelstar);
		}else if (int.Parse(levelstar[17].ToString()) < star && levelstar[18]=='9') {
			levelstar=levelstar.Remove (17,1);
			levelstar=levelstar.Insert (17, star.ToString());

			levelstar=levelstar.Remove (18,1);
			levelstar=levelstar.Insert (18,"0");
			PlayerPrefs.SetString ("StarLevel",levelstar);
		}

		wonUI.SetActive (true);
		// Moves the main camera far away while the result panel is shown.
		Camera.main.transform.position = new Vector3 (1000, 1000, 1000);
		canvasObj.SetActive (false);
		CarControl.SetActive (false);
		Destroy (GameObject.Find("myplayer"));
		Destroy (arrow);

		ColecVDTxt.text =PlayerPrefs.GetInt("CollVD").ToString();
		// Stars map to XP as 3 to 10, 2 to 6, 1 to 3 and 0 to 1, with the stars revealed one by
		// one through Invoke.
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
		// Removes the pursuing objects by name so they stop acting once the run is lost.
		Destroy (GameObject.Find ("copCar"));
		Destroy (GameObject.Find ("Cop_1"));
		Destroy (GameObject.Find ("Cop_2"));
		PlayerPrefs.SetInt("EarnedVDollar",(PlayerPrefs.GetInt("EarnedVDollar")+50));

		// The message depends on the OutOfFuel and FullyDamage prefs, in that order, and overrides
		// the text Update may have set.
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
		Application.LoadLevel ("Level18");
	}
	public void Garage(){

		// An ad is shown only if "noAds" is 0, before the car shop scene loads.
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
	/// <summary>
	/// Clears the saved start point so the reload spawns at spawnPoint1 and hides the reset button.
	/// </summary>
	public void ResetMis(){
		PlayerPrefs.SetInt ("Level18Pos", 0);
			Application.LoadLevel ("Level18");
	}

	public VehicleController vehicleController;
	/// <summary>
	/// Toggles drive on the first two wheels of the car found in Awake.
	/// </summary>
	public void FourByFour(bool newValue)
	{
		vehicleController.wheels[0].drive = newValue;
		vehicleController.wheels[1].drive = newValue;
	}

	/// <summary>
	/// Toggles steering on wheels 2 and 3.
	/// </summary>
	public void FourByFourSteering(bool newValue)
	{
		vehicleController.wheels[2].steer = newValue;
		vehicleController.wheels[3].steer = newValue;
	}
}
