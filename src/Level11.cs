/*
 * Runs one mission scene. Awake reads the saved Level11Pos checkpoint to choose a spawn point and
 * time limit, then spawns the car chosen in the garage under the name myplayer and hides several
 * of its child objects. The countdown starts only when PickBoy is called. Update ends the run
 * through Loss when the fuel bar is empty or the time runs out. Won and Loss share the wonlose
 * flag, so whichever runs first decides the outcome. Won stores the star count in the shared
 * StarLevel string and adds XP and currency to PlayerPrefs, and the remaining public methods are
 * button handlers that load other scenes.
 */
using UnityEngine;
using UnityEngine.UI;
using EVP;
using UnityEngine.Advertisements;

public class Level11 : MonoBehaviour {

	/// <summary>
	/// Set once the empty-fuel case has been handled, so the Android message and the Loss call
	/// happen only on the first frame the bar reads zero.
	/// </summary>
	bool AdShowWin;
	public GameObject fuelDamageObject;
	public VehicleFuelBar VFB;
	public GameObject[] _cars;
	public GameObject carInUse;
	public GameObject spawnPoint1,spawnPoint2,spawnPoint3;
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
	public float time = 90;
	/// <summary>
	/// True after Won or Loss has run; both return early while it is set.
	/// </summary>
	bool wonlose;
	public Text Timer;
	/// <summary>
	/// Set when the countdown reaches zero; it freezes the timer text and keeps Loss from being
	/// scheduled again.
	/// </summary>
	bool oneTime2;
	public GameObject lightGLow;
	public GameObject PickBtn,DropBtn;
	public GameObject Destroy1,Destroy2,Destroy3,Destroy4;
	/// <summary>
	/// The countdown in Update runs only while this is true, and PickBoy is the only place that
	/// sets it.
	/// </summary>
	bool timeStartBool;
	public VehicleController vehicleController;
	// Use this for initialization
	void Awake () {

		// A first play has no saved checkpoint, so it defaults to 0, the start of the mission.
		if(!PlayerPrefs.HasKey("Level11Pos"))
		{
			PlayerPrefs.SetInt("Level11Pos",0);	
		}
		// Resetting is offered only once checkpoint 1 or 2 has been saved; ResetMis puts it back
		// to 0.
		if(PlayerPrefs.GetInt("Level11Pos")==1 || PlayerPrefs.GetInt("Level11Pos")==2)
		{
			resetBtn.SetActive(true);
		}
		int carnum = 0;
		// Cleared on each load; Won reads this key as the number of stars earned in the run.
		PlayerPrefs.SetInt("starHit",0);
		// carnum tracks each car's index in _cars, and the car whose name matches carChoice gets
		// its fuel and damage pref key names from that index. For example, the third entry gets
		// FuelPP2 and DamagePP2. If several names match, the last one wins.
		foreach (GameObject car in _cars) {
			if (car.name == PlayerPrefs.GetString ("carChoice")) {
				carInUse = car;
				PlayerPrefs.SetString ("FuelPP","FuelPP"+carnum);
				PlayerPrefs.SetString ("DamagePP","DamagePP"+carnum);
			}

			carnum++;
		
		}
		
		// Later checkpoints give less time: position 0 spawns at spawnPoint1 with 180 seconds, 1
		// at spawnPoint2 with 120, and 2 at spawnPoint3 with 60.
		if (PlayerPrefs.GetInt ("Level11Pos") == 0) {
			time = 180;
			playerCar = Instantiate (carInUse, spawnPoint1.transform.position, spawnPoint1.transform.rotation);
		} else if (PlayerPrefs.GetInt ("Level11Pos") == 1) {
			
			time = 120;
			playerCar = Instantiate (carInUse, spawnPoint2.transform.position, spawnPoint2.transform.rotation);
		} else if (PlayerPrefs.GetInt ("Level11Pos") == 2) {
			time = 60;
			playerCar = Instantiate (carInUse, spawnPoint3.transform.position, spawnPoint3.transform.rotation);
		}


		carInUse = playerCar;	
		// The instance must be renamed before the Find calls below, which look up its children by
		// the path myplayer/..., and Won and Loss also find it by this name to destroy it.
		carInUse.name="myplayer";
		playerCar.AddComponent<HitAndRun11>().enabled=true;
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


		// star1, star2 and star3 play their sound through this component, so one is added when the
		// object has none.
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
		
	/// <summary>
	/// Prefers an AppLovin interstitial that is already preloaded and falls back to Unity Ads when
	/// that is ready. After showing either, it preloads the next AppLovin interstitial, and with
	/// neither ready nothing happens.
	/// </summary>
	public void ShowADNow()
	{
		if( AppLovin.HasPreloadedInterstitial() ){ AppLovin.ShowInterstitial(); AppLovin.PreloadInterstitial();}
		else if (Advertisement.IsReady()) {Advertisement.Show();AppLovin.PreloadInterstitial();}	
	}

	// Update is called once per frame
	void Update () {
		// If the level has already ended, Loss returns at once and the text set here stays.
		// Otherwise Loss replaces LostTxt based on the OutOfFuel and FullyDamage prefs.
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
			// Example: time 75.5 gives sec 15.5, min 1 and frameStamp 50. The first field shows
			// minutes, min % 60.
			float sec = time % 60;
			int min = (int)(time / 60);
			int minutes = min % 60;
			float frameStamp = (time * 100) % 100;

			if (!oneTime2) {
				Timer.text = string.Format ("{0:00} : {1:00} : {2:000}", minutes, sec, frameStamp);
			}
			// Loss is scheduled rather than called directly, and oneTime2 makes this happen only
			// once even though time keeps falling below zero on later frames.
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
		// The star count is read at the moment of winning, from the starHit pref that Awake reset
		// to 0.
		star = PlayerPrefs.GetInt ("starHit");
		PlayerPrefs.SetInt ("WinTotal", PlayerPrefs.GetInt ("WinTotal") + 1);
		PlayerPrefs.SetInt ("EarnedVDollar", PlayerPrefs.GetInt ("EarnedVDollar") + 500);

		// Characters 10 and 11 of StarLevel are used here. A '0' at index 10 is always overwritten
		// with the new star count, and a higher count replaces a lower one; in those cases a '9'
		// at index 11 is turned into '0'. For example, digits 09 with 2 stars become 20, while
		// digits 30 with 2 stars stay unchanged.
		if (levelstar [10] == '0' && levelstar [11] == '9') {

			levelstar = levelstar.Remove (10, 1);
			levelstar = levelstar.Insert (10, "" + star);
			levelstar = levelstar.Remove (11, 1);
			levelstar = levelstar.Insert (11, "" + 0);

			PlayerPrefs.SetString ("StarLevel", levelstar);

		} else if (levelstar [10] == '0' && levelstar [11] != '9') {
			
			levelstar = levelstar.Remove (10, 1);
			levelstar = levelstar.Insert (10, "" + star);
			PlayerPrefs.SetString ("StarLevel", levelstar);

		} else if (int.Parse (levelstar [10]+"")<star && levelstar [11] != '9'){
			levelstar = levelstar.Remove (10, 1);
			levelstar = levelstar.Insert (10, ""+star);
			PlayerPrefs.SetString ("StarLevel", levelstar);
		}
		else if (int.Parse (levelstar [10]+"")<star && levelstar [11] == '9'){
			levelstar = levelstar.Remove (10, 1);
			levelstar = levelstar.Insert (10, ""+star);
			levelstar = levelstar.Remove (11, 1);
			levelstar = levelstar.Insert (11, "" + 0);

			PlayerPrefs.SetString ("StarLevel", levelstar);
		}

		wonUI.SetActive(true);
		// Moves the main camera to a far point, away from the play area, while the result UI is
		// shown.
		Camera.main.transform.position = new Vector3(1000, 1000, 1000);
		canvasObj.SetActive (false);
		CarControl.SetActive (false);
		Destroy (GameObject.Find ("myplayer"));
		Destroy (arrow);
		ColecVDTxt.text = PlayerPrefs.GetInt ("CollVD") + "";

		// XP awarded per star count: 3 stars give 10, 2 give 6, 1 gives 3 and 0 gives 1. Invoke
		// staggers the star reveals at 1, 1.5 and 2 seconds, with one call per star earned.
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
	/// Ends the run as a loss unless Won or Loss already ran. It removes the objects named copCar,
	/// Cop_1 and Cop_2 and the player car, and adds 50 to EarnedVDollar where a win adds 500. It
	/// picks the message from the OutOfFuel and FullyDamage prefs, checked in that order.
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
		Application.LoadLevel ("Level11");
	}
	/// <summary>
	/// Clearing the checkpoint before reloading makes Awake spawn at spawnPoint1 with the
	/// 180-second limit.
	/// </summary>
	public void ResetMis()
	{
		PlayerPrefs.SetInt ("Level11Pos", 0);
		Application.LoadLevel ("Level11");
	}

	
	/// <summary>
	/// Ads are attempted only while noAds is 0. ShowADNow may show nothing if no ad is ready, and
	/// the scene loads either way.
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

	
	/// <summary>
	/// Each star method fills one more star in starTxt, turns on the matching starparticle entry
	/// (indexes 0 to 2) and plays the clip once. Won schedules them in order.
	/// </summary>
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
	/// Starts the countdown: it removes the four Destroy objects and the pick button, then shows
	/// the timer.
	/// </summary>
	public void PickBoy(){
		
		Destroy (Destroy1);
		Destroy (Destroy2);
		Destroy (Destroy3);
		Destroy (Destroy4);
		Destroy (PickBtn);
		Timer.gameObject.SetActive (true);
		timeStartBool = true;
	 }


	/// <summary>
	/// Sets the drive flag on wheels 0 and 1 together from newValue, and FourByFourSteering does
	/// the same for the steer flag on wheels 2 and 3. Both use the controller found on myplayer in
	/// Awake.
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
