/*
 * Runs a mission scene with two saved checkpoints, read from Level12Pos in Awake to choose between
 * two spawn points. The run has two timed stages driven by button handlers: PickBoy starts a
 * countdown, DropBoy stops it and resets it to 90 seconds, and PickGirl restarts it. Update ends
 * the run through Loss on an empty fuel bar or when the countdown reaches zero. Won records stars
 * in characters 11 and 12 of StarLevel and adds XP and currency, and because Won and Loss share
 * one flag, only the first of them takes effect.
 */
using UnityEngine;
using UnityEngine.UI;
using EVP;
using UnityEngine.Advertisements;

public class Level12 : MonoBehaviour {

	/// <summary>
	/// Makes the empty-fuel branch in Update run once, on the first frame the bar's fill is exactly
	/// 0.
	/// </summary>
	bool AdShowWin;
	public GameObject fuelDamageObject;
	public VehicleFuelBar VFB;
	public GameObject[] _cars;
	public GameObject carInUse;
	public GameObject spawnPoint1,spawnPoint2;
	public GameObject resetBtn;
	public GameObject wonUI,lossUI;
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
	string levelstar;
	int star;
	/// <summary>
	/// Position 0 keeps this value as set on the component, while position 1, DropBoy and PickGirl
	/// all set it to 90.
	/// </summary>
	public float time = 90;
	bool wonlose;
	public Text Timer;
	bool oneTime2;
	public GameObject lightGLow;
	public GameObject PickBtn,PickBtn2,DropBtn;
	/// <summary>
	/// Objects changed as the stages advance: PickBoy removes 1 to 4, DropBoy removes 5 to 7 and
	/// shows 8, and PickGirl removes 9 to 11.
	/// </summary>
	public GameObject Destroy1,Destroy2,Destroy3,Destroy4,Destroy5,Destroy6,Destroy7,Destroy8,Destroy9,Destroy10,Destroy11;
	bool timeStartBool;
	public VehicleController vehicleController;
	// Use this for initialization
	void Awake () {

		if(!PlayerPrefs.HasKey("Level12Pos"))
		{
			PlayerPrefs.SetInt("Level12Pos",0);	
		}
		// Checkpoint 1 is the only saved position beyond the start, so it is the only value that
		// shows the reset button.
		if(PlayerPrefs.GetInt("Level12Pos")==1)
		{
			resetBtn.SetActive(true);
		}
		int carnum = 0;
		PlayerPrefs.SetInt("starHit",0);
		// Each car's index in _cars names its fuel and damage pref keys; a car at index 0 uses
		// FuelPP0 and DamagePP0.
		foreach (GameObject car in _cars) {
			if (car.name == PlayerPrefs.GetString ("carChoice")) {
				carInUse = car;
				PlayerPrefs.SetString ("FuelPP","FuelPP"+carnum);
				PlayerPrefs.SetString ("DamagePP","DamagePP"+carnum);
			}

			carnum++;

		}

		if (PlayerPrefs.GetInt ("Level12Pos") == 0) {			
			playerCar = Instantiate (carInUse, spawnPoint1.transform.position, spawnPoint1.transform.rotation);
		} else if (PlayerPrefs.GetInt ("Level12Pos") == 1) {
			time = 90;
			playerCar = Instantiate (carInUse, spawnPoint2.transform.position, spawnPoint2.transform.rotation);
		}
			
		
		carInUse = playerCar;	
		// Renamed before the path lookups below and the Find calls in Won and Loss, all of which
		// depend on the name myplayer.
		carInUse.name="myplayer";
		playerCar.AddComponent<HitAndRun12>().enabled=true;
		playerCar.GetComponent<Customizations>().enabled=false;


		lightGLow = GameObject.Find ("myplayer/White_glow");
		lightGLow.SetActive (false);
		GameObject.Find("myplayer/WaterMelon").SetActive(false);
		GameObject.Find("myplayer/WaterMelon1").SetActive(false);
		GameObject.Find("myplayer/WaterMelon2").SetActive(false);
		GameObject.Find("myplayer/WaterMelon3").SetActive(false);
		GameObject.Find("myplayer/WaterMelon4").SetActive(false);
		GameObject.Find("myplayer/WaterMelon5").SetActive(false);
		GameObject.Find ("myplayer/LostTrigger1").SetActive (false);


		// Adds the source that the star methods play through when none is attached.
		if (this.gameObject.GetComponent<AudioSource>()==null) {
			this.gameObject.AddComponent<AudioSource> ();
			this.gameObject.GetComponent<AudioSource> ().clip = sound;
			this.gameObject.GetComponent<AudioSource> ().Stop ();
		}
		vehicleController = GameObject.Find ("myplayer").GetComponent<VehicleController>();
	}

	void Start(){

		levelstar = PlayerPrefs.GetString ("StarLevel");

	}

	public void ShowADNow()
	{
		if( AppLovin.HasPreloadedInterstitial() ){ AppLovin.ShowInterstitial(); AppLovin.PreloadInterstitial();}
		else if (Advertisement.IsReady()) {Advertisement.Show();AppLovin.PreloadInterstitial();}	
	}

	// Update is called once per frame
	void Update () {
		if (VFB.verticle.fillAmount == 0 && !AdShowWin) {
			AdShowWin = true;
			AndroidMessage.Create ("Out of Fuel", "Please Refill from Garage");
			LostTxt.text = "\"Out of Fuel. Please Refill from Garage\"";
			Loss ();
		}
		if (Input.GetKey (KeyCode.Escape)) {
			Application.LoadLevel ("Scene3Level");
		}

		if (timeStartBool) {
			time -= Time.deltaTime;
			// Example: time 130.25 gives min 2, sec 10.25 and frameStamp 25, shown as 02 : 10 :
			// 025.
			float sec = time % 60;
			int min = (int)(time / 60);
			int minutes = min % 60;
			float frameStamp = (time * 100) % 100;

			if (!oneTime2) {
				Timer.text = string.Format ("{0:00} : {1:00} : {2:000}", minutes, sec, frameStamp);
			}
			// After this fires once, oneTime2 stops both the text updates and any further Loss
			// scheduling for the rest of the scene.
			if (time <= 0 && !oneTime2) {
				oneTime2 = true;
				Timer.text = "0";
				Invoke ("Loss", 0f);
			}

		}

	}

	public void Won(){

		if (wonlose) {
			return;
		}
		wonlose = true;
		fuelDamageObject.SetActive(true);
		// starHit was reset to 0 in Awake, so a win with no increments counts as 0 stars and earns
		// 1 XP.
		star = PlayerPrefs.GetInt ("starHit");
		PlayerPrefs.SetInt ("WinTotal", PlayerPrefs.GetInt ("WinTotal") + 1);
		PlayerPrefs.SetInt ("EarnedVDollar", PlayerPrefs.GetInt ("EarnedVDollar") + 500);

		// Uses the same rules as Level11, one position later: index 11 holds the star digit and
		// index 12 is the neighbour that turns from '9' to '0'. For example, 09 with 1 star
		// becomes 10, 29 with 3 stars becomes 30, and 29 with 1 star stays unchanged.
		if (levelstar [11] == '0' && levelstar [12] == '9') {

			levelstar = levelstar.Remove (11, 1);
			levelstar = levelstar.Insert (11, "" + star);
			levelstar = levelstar.Remove (12, 1);
			levelstar = levelstar.Insert (12, "" + 0);

			PlayerPrefs.SetString ("StarLevel", levelstar);

		} else if (levelstar [11] == '0' && levelstar [12] != '9') {

			levelstar = levelstar.Remove (11, 1);
			levelstar = levelstar.Insert (11, "" + star);
			PlayerPrefs.SetString ("StarLevel", levelstar);

		} else if (int.Parse (levelstar [11]+"")<star && levelstar [12] != '9'){
			levelstar = levelstar.Remove (11, 1);
			levelstar = levelstar.Insert (11, ""+star);
			PlayerPrefs.SetString ("StarLevel", levelstar);
		}
		else if (int.Parse (levelstar [11]+"")<star && levelstar [12] == '9'){
			levelstar = levelstar.Remove (11, 1);
			levelstar = levelstar.Insert (11, ""+star);
			levelstar = levelstar.Remove (12, 1);
			levelstar = levelstar.Insert (12, "" + 0);

			PlayerPrefs.SetString ("StarLevel", levelstar);
		}

		wonUI.SetActive(true);
		Camera.main.transform.position = new Vector3(1000, 1000, 1000);
		canvasObj.SetActive (false);
		CarControl.SetActive (false);
		Destroy (GameObject.Find ("myplayer"));
		Destroy (arrow);
		ColecVDTxt.text = PlayerPrefs.GetInt ("CollVD") + "";

		// Star reveals start 1 second after the win and follow 0.5 seconds apart, after the car
		// and arrow have been destroyed.
		if (star == 3) {
			xpGainTxt.text = "10";
			PlayerPrefs.SetInt ("xP", PlayerPrefs.GetInt ("xP")+10);
			Invoke ("star1", 1f);
			Invoke ("star2", 1.5f);
			Invoke ("star3", 2f);


		} else if (star == 2) {
			PlayerPrefs.SetInt ("xP", PlayerPrefs.GetInt ("xP")+6);
			xpGainTxt.text = "6";
			Invoke ("star1", 1f);
			Invoke ("star2", 1.5f);

		} else if (star == 1) {
			PlayerPrefs.SetInt ("xP", PlayerPrefs.GetInt ("xP")+3);
			xpGainTxt.text = "3";
			Invoke ("star1", 1f);
		} else if (star == 0) {
			PlayerPrefs.SetInt ("xP", PlayerPrefs.GetInt ("xP")+1);
			xpGainTxt.text = "1";
		}

	}

	/// <summary>
	/// Only the first call of Won or Loss does anything. A loss pays 50 to EarnedVDollar against
	/// 500 for a win, and the message checks OutOfFuel first and FullyDamage second, falling back
	/// to Try again.
	/// </summary>
	public void Loss(){
		if (wonlose) {
			return;
		}
		wonlose = true;
		fuelDamageObject.SetActive(true);

		CarControl.SetActive (false);
		Destroy (GameObject.Find ("copCar"));
		Destroy (GameObject.Find ("Cop_1"));
		Destroy (GameObject.Find ("Cop_2"));

		PlayerPrefs.SetInt ("EarnedVDollar", PlayerPrefs.GetInt ("EarnedVDollar") + 50);

		if (PlayerPrefs.GetInt ("OutOfFuel") == 0) {
			LostTxt.text = "\"Out of Fuel. Please Refill from Garage\"";
		} else if (PlayerPrefs.GetInt ("FullyDamage") == 0) {
			LostTxt.text = "\"Fully Damage. Please Repair from Garage\"";
		} else {
			LostTxt.text = "\"Try again\"";
		}
		ColecVDLostTxt.text = PlayerPrefs.GetInt ("CollVD") + "";
		lossUI.SetActive(true);
		Camera.main.transform.position = new Vector3(1000, 1000, 1000);
		canvasObj.SetActive (false);
		Destroy (GameObject.Find ("myplayer"));
		Destroy (arrow);
	}
	public void menu()
	{
		Application.LoadLevel ("Scene2Main");

	}
	public void Restart()
	{
		Application.LoadLevel ("Level12");
	}
	/// <summary>
	/// Setting the checkpoint to 0 before reloading makes the next Awake use spawnPoint1.
	/// </summary>
	public void ResetMis()
	{
		PlayerPrefs.SetInt ("Level12Pos", 0);
		Application.LoadLevel ("Level12");
	}


	/// <summary>
	/// The ad step is skipped when noAds is nonzero, and the car shop scene loads whether or not an
	/// ad was shown.
	/// </summary>
	public void Garage()
	{
		if (PlayerPrefs.GetInt ("noAds") == 0) {
			ShowADNow ();
		}
		Application.LoadLevel ("Scene4CarShop");
	}

	public void next()
	{
		if (PlayerPrefs.GetInt ("noAds") == 0) {
			ShowADNow ();
		}
		Application.LoadLevel ("Scene3Level");
	}


	public void star1()
	{
		starTxt.text = "★ ☆ ☆";
		starparticle [0].SetActive (true);
		//sound
		GetComponent<AudioSource> ().PlayOneShot (sound);
	}
	public void star2()
	{
		starTxt.text = "★ ★ ☆";
		starparticle [1].SetActive (true);
		//sound
		GetComponent<AudioSource> ().PlayOneShot (sound);
	}

	public void star3()
	{
		starTxt.text = "★ ★ ★";
		starparticle [2].SetActive (true);

		//sound
		GetComponent<AudioSource> ().PlayOneShot (sound);
	}

	public void HomeBtn(){
		Application.LoadLevel ("Scene2Main");
	}

	/// <summary>
	/// Removes Destroy1 to Destroy4 but only deactivates PickBtn, then shows the timer and starts
	/// the countdown from the current time value.
	/// </summary>
	public void PickBoy(){

		Destroy (Destroy1);
		Destroy (Destroy2);
		Destroy (Destroy3);
		Destroy (Destroy4);	
		PickBtn.SetActive (false);
		Timer.gameObject.SetActive (true);
		timeStartBool = true;
	}
	/// <summary>
	/// Pauses the countdown between stages and resets it to 90 seconds, so PickGirl starts the
	/// second stage with a full 90. Destroy8 is activated rather than destroyed.
	/// </summary>
	public void DropBoy(){
		timeStartBool = false;
		time = 90;
		Timer.gameObject.SetActive (false);
		DropBtn.SetActive (false);
		Destroy8.SetActive (true);
		Destroy (Destroy5);
		Destroy (Destroy6);	
		Destroy (Destroy7);	


	} 
	/// <summary>
	/// Resumes the countdown for the second stage with 90 seconds, however much time was left when
	/// the first stage ended.
	/// </summary>
	public void PickGirl(){
		time = 90;
		timeStartBool = true;
		Timer.gameObject.SetActive (true);
		Destroy (Destroy9);
		Destroy (Destroy10);	
		Destroy (Destroy11);	
	}



	/// <summary>
	/// Applies newValue to the drive flag of wheels 0 and 1 only, using the controller found on
	/// myplayer in Awake.
	/// </summary>
	public void FourByFour(bool newValue)
	{
		vehicleController.wheels[0].drive = newValue;
		vehicleController.wheels[1].drive = newValue;
	}

	/// <summary>
	/// Applies newValue to the steer flag of wheels 2 and 3.
	/// </summary>
	public void FourByFourSteering(bool newValue)
	{
		vehicleController.wheels[2].steer = newValue;
		vehicleController.wheels[3].steer = newValue;
	}
}
