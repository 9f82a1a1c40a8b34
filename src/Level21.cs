/*
 * Runs a single-car level. Awake always selects the car named "Car_7", spawns it as "myplayer"
 * with a HitAndRun21 component, and records its fuel and damage key names. Update ends the run
 * through Loss when the fuel bar empties. Won and Loss, guarded by the shared wonlose flag so only
 * the first runs, write results to PlayerPrefs, show the result UI and remove the cars. Won
 * updates characters 20 and 21 of "StarLevel"; button handlers load other scenes, some after an
 * ad.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Level21 : MonoBehaviour {

	bool AdShowWin;
	public GameObject fuelDamageObject;
	public VehicleFuelBar VFB;
	public GameObject[] _cars;
	public GameObject carInUse;
	public GameObject spawnPoint;
	public GameObject wonUI,lossUI;
	public GameObject[] starparticle;
	public Text LostTxt;
	public Text xpGainTxt;
	public Text ColecVDTxt;
	public Text ColecVDLostTxt;
	public Text starTxt;
	GameObject playerCar;
	public GameObject canvasObj;
	public GameObject CarControl;
	public GameObject arrow;
	public AudioClip sound;

	string levelstar;
	int star;
	bool wonlose;
	public Text Timer;

	public float time=90;
	bool oneTime2;
	public GameObject lightGLow;
	bool timeStartBool;
	public EVP.VehicleController vehicleController;
	void Awake(){

		int i =0;
		// carChoice is overwritten before the lookup, so the loop always matches "Car_7" and the
		// stored choice is replaced.
		PlayerPrefs.SetString("carChoice", "Car_7");
		PlayerPrefs.SetInt("starHit", 0);	
		foreach(GameObject car in _cars){
			if(car.name == PlayerPrefs.GetString("carChoice")){
				carInUse = car;

				// The matching index becomes the key suffix, e.g. "FuelPP3" if Car_7 sits at
				// _cars[3]; with no match, nothing is written and carInUse keeps its inspector
				// value.
				PlayerPrefs.SetString("FuelPP", "FuelPP"+i.ToString());
				PlayerPrefs.SetString("DamagePP", "DamagePP"+i.ToString());
			}

			i++;
		}


		playerCar = Instantiate(carInUse, spawnPoint.transform.position,spawnPoint.transform.rotation);
		carInUse = playerCar;
		carInUse.name = "myplayer";
		playerCar.AddComponent<HitAndRun21>().enabled = true;

		playerCar.GetComponent<Customizations>().enabled = false;
		// This path depends on the name assigned above.
		lightGLow=GameObject.Find("myplayer/White_glow");
		lightGLow.SetActive(false);
		
		if(GetComponent<AudioSource>() == null){
			gameObject.AddComponent<AudioSource>();
			GetComponent<AudioSource>().clip = sound;
			GetComponent<AudioSource>().Stop();
		}
		vehicleController= GameObject.Find ("myplayer").GetComponent<EVP.VehicleController>();

	}
	
	void Start(){
		levelstar = PlayerPrefs.GetString("StarLevel");

	}


	/// <summary>
	/// AppLovin first if preloaded, else Unity Ads if ready; an AppLovin preload follows either
	/// show.
	/// </summary>
	public void ShowADNow(){
		if (AppLovin.HasPreloadedInterstitial())
		{
			AppLovin.ShowInterstitial();
			AppLovin.PreloadInterstitial();
		}
		else if (Advertisement.IsReady())
		{
			Advertisement.Show();
			AppLovin.PreloadInterstitial();
		}
		
	}

	void Update() {
		
		// Fires once per load because of AdShowWin; Loss then replaces LostTxt with its own
		// message.
		if (VFB.verticle.fillAmount == 0 && !AdShowWin) {
			AdShowWin = true;
			AndroidMessage.Create ("Out of Fuel", "Please Refill from Garage");
			LostTxt.text = "\"Out of Fuel. Please Refill from Garage\"";
			
			Loss ();
		}

		if(Input.GetKey(KeyCode.Escape))
		{
			Application.LoadLevel("Scene3Level");
		}
		
	}	
	
	
	
	
	
	public void Won(){
		if (wonlose)
			return;
		
		wonlose = true; 


		fuelDamageObject.SetActive (true);
		
		star = PlayerPrefs.GetInt ("starHit");
		
		PlayerPrefs.SetInt("WinTotal", PlayerPrefs.GetInt("WinTotal")+1);
		PlayerPrefs.SetInt("EarnedVDollar", PlayerPrefs.GetInt("EarnedVDollar")+500);
		
		// Same rule as Level20, moved one place: index 20 is this level's star digit, rewritten
		// when it is '0' or lower than star, and in those cases a '9' at index 21 becomes '0'.
		// E.g. "...19..." with star 3 becomes "...30...".
		if(levelstar[20]=='0' && levelstar[21]=='9') {
			levelstar = levelstar.Remove(20, 1);
			levelstar = levelstar.Insert(20,star.ToString());			
			levelstar = levelstar.Remove(21, 1);
			levelstar = levelstar.Insert(21,"0");
			PlayerPrefs.SetString("StarLevel", levelstar);
			
		}else if(levelstar[20]=='0' && levelstar[21]!='9') {				
			levelstar = levelstar.Remove(20, 1);
			levelstar = levelstar.Insert(20, star.ToString());
			PlayerPrefs.SetString("StarLevel", levelstar);			
			
		} else if((int.Parse(levelstar[20].ToString()) < star) && levelstar[21]!='9') {
			levelstar = levelstar.Remove(20, 1);
			levelstar = levelstar.Insert(20,star.ToString());
			PlayerPrefs.SetString("StarLevel", levelstar);
		}else if((int.Parse(levelstar[20].ToString()) < star) && levelstar[21]=='9') {
			levelstar = levelstar.Remove(20, 1);
			levelstar = levelstar.Insert(20,star.ToString());
			
			levelstar = levelstar.Remove(21, 1);
			levelstar = levelstar.Insert(21,"0");
			PlayerPrefs.SetString("StarLevel", levelstar);
		}
		
		wonUI.SetActive(true);
		
		Camera.main.transform.position = new Vector3(1000, 1000, 1000);
		canvasObj.SetActive(false);
		CarControl.SetActive (false);
		Destroy(GameObject.Find("myplayer"));
		Destroy(arrow);
		
		ColecVDTxt.text = PlayerPrefs.GetInt("CollVD").ToString ();
		
		// XP by star count: 10, 6, 3 or 1, with star animations invoked 1, 1.5 and 2 seconds
		// apart.
		if(star == 3){
			xpGainTxt.text = "10";
			PlayerPrefs.SetInt("xP", PlayerPrefs.GetInt("xP")+10);
			
			Invoke("star1",1);
			Invoke("star2",1.5f);
			Invoke("star3",2);
		}else if(star == 2)
		{
			PlayerPrefs.SetInt("xP", PlayerPrefs.GetInt("xP")+6);
			xpGainTxt.text= "6";
			
			Invoke("star1",1);
			Invoke("star2",1.5f);
		}else if(star == 1)
		{
			PlayerPrefs.SetInt("xP", PlayerPrefs.GetInt("xP")+3);
			xpGainTxt.text= "3";
			
			Invoke("star1",1);
		}else if(star == 0)
		{
			PlayerPrefs.SetInt("xP", PlayerPrefs.GetInt("xP")+1);
			xpGainTxt.text= "1";
		}
		
	}
	
	public void Loss(){
		if (wonlose)
			return;
		
		wonlose = true;

		fuelDamageObject.SetActive (true);

		CarControl.SetActive (false);

		Destroy(GameObject.Find("copCar"));
		Destroy(GameObject.Find("Cop_1"));
		Destroy(GameObject.Find("Cop_2"));

		PlayerPrefs.SetInt("EarnedVDollar", PlayerPrefs.GetInt("EarnedVDollar")+50);
		
		// The message is picked by OutOfFuel, then FullyDamage, otherwise "Try again".
		if (PlayerPrefs.GetInt ("OutOfFuel") == 0) {
			LostTxt.text = "\"Out of Fuel. Please Refill from Garage\"";
		}else if (PlayerPrefs.GetInt ("FullyDamage") == 0) {
			LostTxt.text = "\"Fully Damage. Please Repair from Garage\"";
		}else{
			LostTxt.text = "\"Try again\"";
		}
		
		ColecVDLostTxt.text = PlayerPrefs.GetInt("CollVD").ToString ();
		
		lossUI.SetActive(true);
		Camera.main.transform.position = new Vector3(1000, 1000, 1000);
		canvasObj.SetActive(false);
		Destroy(GameObject.Find ("myplayer"));
		Destroy(arrow);
	}
	public void menu(){
		Application.LoadLevel("Scene2Main");
	}
	public void Restart(){
		Application.LoadLevel("Level21");
	}
	public void Garage(){
		// The ad is shown only while noAds is 0; the shop scene then loads either way.
		if(PlayerPrefs.GetInt("noAds") == 0){
		ShowADNow ();
		}
		Application.LoadLevel("Scene4CarShop");
	}
	public void next(){
		if(PlayerPrefs.GetInt("noAds") == 0){
		ShowADNow ();
		}
		Application.LoadLevel("Scene3Level");
	}	
	
	public void star1(){
		starTxt.text = "★ ☆ ☆";
		starparticle[0].SetActive(true);
		GetComponent<AudioSource>().PlayOneShot(sound);
	}
	public void star2(){
		starTxt.text = "★ ★ ☆";
		starparticle[1].SetActive(true);
		GetComponent<AudioSource>().PlayOneShot(sound);
	}
	public void star3(){
		starTxt.text = "★ ★ ★";
		starparticle[2].SetActive(true);
		GetComponent<AudioSource>().PlayOneShot(sound);
	}
	public void HomeBtn(){
		Application.LoadLevel("Scene2Main");
	}

	/// <summary>
	/// Sets drive on wheels 0 and 1 of the player's controller, found in Awake.
	/// </summary>
	public void FourByFour(bool newValue) {
		vehicleController.wheels[0].drive = newValue;
		vehicleController.wheels[1].drive = newValue;
	}
	/// <summary>
	/// Sets steering on wheels 2 and 3, so at least four wheels are required.
	/// </summary>
	public void FourByFourSteering(bool newValue) {
		vehicleController.wheels[2].steer = newValue;
		vehicleController.wheels[3].steer = newValue;
	}
}
