/*
 * Runs one level scene. Awake picks the car named by the carChoice preference, spawns a copy at
 * one of three points chosen by Level9Pos, renames it "myplayer" so later lookups by name find it,
 * and points the fuel and damage preference keys at that car's index. Update watches the fuel bar
 * and ends the level through Loss when the bar empties. Won and Loss share the wonlose flag, so
 * whichever runs first shows its result panel, pays its reward and removes the player car, and the
 * other then does nothing. The remaining public methods are UI handlers for scene changes, ads,
 * star reveals, headlight and wheel settings.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Level9 : MonoBehaviour {
	private bool AdShowWin;
	public GameObject fuelDamageObject;
	public VehicleFuelBar VFB;

	public GameObject [] _cars;
	public GameObject carInUse;
	
	public GameObject spawnPoint1;
	public GameObject spawnPoint2;
	public GameObject spawnPoint3;
	
	public GameObject wonUI;
	public GameObject lossUI;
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

	// Effects
	public AudioClip sound;
	
	string levelstar;
	int star;
	bool wonlose;
	 
	public Text Timer;
	
	bool oneTime2 = false;
	
	//Headlight 
	public GameObject lightGLow;
	bool lightOnOff;
	
	public EVP.VehicleController vehicleController;
	public GameObject resetBtn;
	
	
	#region INITIALIZATION

	// Use this for initialization
	void Awake(){
		// Level9Pos defaults to 0. Only 1 and 2 reveal the reset button, and ResetMis uses that
		// button to set the value back to 0.
		if(PlayerPrefs.HasKey("Level9Pos") == false){
			PlayerPrefs.SetInt("Level9Pos", 0);
		}
		
		if(PlayerPrefs.GetInt("Level9Pos") == 1 || PlayerPrefs.GetInt("Level9Pos") == 2){
			resetBtn.SetActive(true);
		}
		
		int i=0;
		
		// starHit is cleared on each load of the level, and Won reads it as the star count.
		PlayerPrefs.SetInt("starHit", 0);
		
		// i is the car's index in _cars and feeds the key names. If several cars share the chosen
		// name, the last match sets both carInUse and the keys.
		foreach(GameObject car in _cars){
			if(car.name == PlayerPrefs.GetString("carChoice")){
				carInUse = car;
				
				PlayerPrefs.SetString("FuelPP", "FuelPP"+i);
				PlayerPrefs.SetString("DamagePP", "DamagePP"+i);
				
			}
			i++;
		}
		
		// Only the values 0, 1 and 2 pick a spawn point.
		if(PlayerPrefs.GetInt("Level9Pos") == 0){
			playerCar = Instantiate(carInUse,spawnPoint1.transform.position,spawnPoint1.transform.rotation);
		}
		else if(PlayerPrefs.GetInt("Level9Pos") == 1){
			playerCar = Instantiate(carInUse,spawnPoint2.transform.position,spawnPoint2.transform.rotation);
		}
		else if(PlayerPrefs.GetInt("Level9Pos") == 2){
			playerCar = Instantiate(carInUse,spawnPoint3.transform.position,spawnPoint3.transform.rotation);
		}
		
		// carInUse is swapped from the prefab to the spawned copy. The "myplayer" name is what the
		// Find calls below and in Won and Loss look for.
		carInUse = playerCar;
		carInUse.name = "myplayer";
		playerCar.AddComponent<HitAndRun9>().enabled = true;
		playerCar.GetComponent<Customizations>().enabled=false;
		
		
		// The lookup path depends on the rename above, so these lines must stay after it. The glow
		// starts off, which matches lightOnOff starting false.
		lightGLow = GameObject.Find("myplayer/White_glow");
		lightGLow.SetActive(false);	
		// The clip is set only when the source is added here; star1 to star3 pass sound to
		// PlayOneShot directly.
		if (GetComponent<AudioSource>() == null) { 
			gameObject.AddComponent<AudioSource>();
			GetComponent<AudioSource>().clip = sound;
			GetComponent<AudioSource>().Stop(); 
		}
		
		vehicleController = GameObject.Find("myplayer").GetComponent<EVP.VehicleController>();
	
	}
	
	void Start(){
		levelstar = PlayerPrefs.GetString("StarLevel");
	}
	
	public void ShowADNow() {
		// AppLovin is tried first and Unity Ads is the fallback. Either way, another AppLovin
		// interstitial is preloaded, and with neither ready nothing is shown.
		if (AppLovin.HasPreloadedInterstitial()) {
			AppLovin.ShowInterstitial();
			AppLovin.PreloadInterstitial();
		} else if (Advertisement.IsReady()) {
			Advertisement.Show();
			AppLovin.PreloadInterstitial();
		}
	}
	
	#endregion

	 #region CALLBACKS
	
	void Update () {
		// AdShowWin makes this fire once. Loss sets LostTxt again from the OutOfFuel and
		// FullyDamage preferences, so the text written here may be replaced.
		if(VFB.verticle.fillAmount == 0 && !AdShowWin){
			AdShowWin = true;
			AndroidMessage.Create("Out of Fuel", "Please Refill from Garage");
			LostTxt.text = "\"Out of Fuel. Please Refill from Garage\"";
			Loss();
		}
		
		// GetKey is true on every frame the key is held, so LoadLevel may be requested several
		// times.
		if(Input.GetKey(KeyCode.Escape)) {
			Application .LoadLevel("Scene3Level");
		}
	}
	
		
	// Level Purpose
	public void Won(){
		// wonlose is shared with Loss, so the level ends through only one of the two.
		if(!wonlose){
			
			
			wonlose = true;
			fuelDamageObject.SetActive(true);
			star = PlayerPrefs.GetInt("starHit");
			PlayerPrefs.SetInt("WinTotal", PlayerPrefs.GetInt("WinTotal") + 1);
			PlayerPrefs.SetInt("EarnedVDollar", PlayerPrefs.GetInt("EarnedVDollar") + 500);			
			
			
			// Position 8 of StarLevel receives the star count, and a '9' at position 9 is turned
			// into '0'. A stored digit is overwritten only when it is '0' or lower than the new
			// count. Examples for characters 8 and 9: "09" with star 2 becomes "20", "10" with
			// star 3 becomes "30", and "20" with star 1 stays unchanged.
			if(levelstar[8] == '0' && levelstar[9] == '9'){
				
				levelstar = levelstar.Remove(8, 1);
				levelstar = levelstar.Insert(8, star.ToString());
				
				levelstar = levelstar.Remove(9, 1);
				levelstar = levelstar.Insert(9, "0");
				PlayerPrefs.SetString("StarLevel", levelstar);
				
			}
			
			else if(levelstar[8] == '0' && levelstar[9] != '9'){
				
				levelstar = levelstar.Remove(8, 1);
				levelstar = levelstar.Insert(8, star.ToString());
				
				PlayerPrefs.SetString("StarLevel", levelstar);
				
			}
			
			
			//OLDER SCORE CHECK AN REPLACE AND UNLOCK CHECK
			else if(int.Parse(levelstar[8].ToString()) < star && levelstar[9] != '9'){
				
				levelstar = levelstar.Remove(8, 1);
				levelstar = levelstar.Insert(8, star.ToString());
				
				PlayerPrefs.SetString("StarLevel", levelstar);
				
			}
			
			else if(int.Parse(levelstar[8].ToString()) < star && levelstar[9] == '9'){
				
				levelstar = levelstar.Remove(8, 1);
				levelstar = levelstar.Insert(8, star.ToString());
				
				levelstar = levelstar.Remove(9, 1);
				levelstar = levelstar.Insert(9, "0");
				
				PlayerPrefs.SetString("StarLevel", levelstar);
				
			}
			
			wonUI.SetActive(true);
			Camera.main.transform.position = new Vector3(1000,1000,1000);
			canvasObj.SetActive(false);
			CarControl.SetActive(false);
			Destroy(GameObject.Find("myplayer"));
			Destroy(arrow);
			
			ColecVDTxt.text = PlayerPrefs.GetInt("CollVD").ToString();
			
			// XP paid per star count: 3 gives 10, 2 gives 6, 1 gives 3 and 0 gives 1, while other
			// values add none. Invoke calls the star methods by name and staggers them at 1, 1.5
			// and 2 seconds.
			if(star == 3){
				xpGainTxt.text = "10";
				PlayerPrefs.SetInt("xP", PlayerPrefs.GetInt("xP") + 10);
				Invoke("star1",1);
				Invoke("star2",1.5f);
				Invoke("star3",2f);
			}
			else if(star == 2){
				PlayerPrefs.SetInt("xP", PlayerPrefs.GetInt("xP") + 6);
				xpGainTxt.text = "6";
				Invoke("star1",1);
				Invoke("star2",1.5f);
			}
			else if(star == 1){
				PlayerPrefs.SetInt("xP", PlayerPrefs.GetInt("xP") + 3);
				xpGainTxt.text = "3";
				Invoke("star1",1);
			}
			else if(star == 0){
				PlayerPrefs.SetInt("xP", PlayerPrefs.GetInt("xP") + 1);
				xpGainTxt.text = "1";
			}
		}
	}
	
	
	public void Loss(){
		if(!wonlose){
			wonlose =true;
			// EarnedVDollar grows by 50 here, against 500 in Won.
			fuelDamageObject.SetActive(true);
			CarControl.SetActive(false);
			Destroy(GameObject.Find("copCar"));
			Destroy(GameObject.Find("Cop_1"));
			Destroy(GameObject.Find("Cop_2"));
			
			PlayerPrefs.SetInt("EarnedVDollar", PlayerPrefs.GetInt("EarnedVDollar") + 50);
			
			// The checks run in order, so OutOfFuel being 0 takes precedence over FullyDamage.
			if(PlayerPrefs.GetInt("OutOfFuel") == 0){
				LostTxt.text = "\"Out of Fuel. Please Refill from Garage\"";
			}
			else if(PlayerPrefs.GetInt("FullyDamage") == 0){
				LostTxt.text = "\"Fully Damage. Please Repair from Garage\"";
			}
			else{
				LostTxt.text = "\"Try again\"";
			}
			
			ColecVDLostTxt.text = PlayerPrefs.GetInt("CollVD").ToString();
			lossUI.SetActive(true);
			Camera.main.transform.position = new Vector3(1000,1000,1000);
			canvasObj.SetActive(false);
			
			Destroy(GameObject.Find("myplayer"));
			Destroy(arrow);
		}
	}
	
    public void menu(){
		Application.LoadLevel("Scene2Main");
	}
	
	public void Restart(){
		Application.LoadLevel("Level9");
	}
	
	/// <summary>
	/// Resetting Level9Pos makes the next load of this scene spawn at spawnPoint1.
	/// </summary>
	public void ResetMis(){
		PlayerPrefs.SetInt("Level9Pos", 0);
		Application.LoadLevel("Level9");
	}
	
	public void Garage(){
		// Ads are shown only while noAds is 0, and the scene load follows straight after the ad
		// call.
		if(PlayerPrefs.GetInt("noAds") == 0){
			ShowADNow();
		}
		Application.LoadLevel("Scene4CarShop");
	}
	
	public void next(){
		if(PlayerPrefs.GetInt("noAds") == 0){
			ShowADNow();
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
	
	#endregion
	
	// HeadLight
	public void lightGlow(){
		// Flips lightOnOff and mirrors it onto the glow object found in Awake.
		lightOnOff = !lightOnOff;
		
		if(lightOnOff){
			lightGLow.SetActive(true);
		}
		else{
			lightGLow.SetActive(false);
		}
	}
	
	/// <summary>
	/// Sets drive on wheels 0 and 1 only. FourByFourSteering below touches wheels 2 and 3, so
	/// vehicleController needs at least four wheels for it.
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
