/*
 * Runs a two-car race level. Awake spawns the chosen car twice: a player car named "myplayer" and
 * a rival named "aiplayer" with its standard input turned off. Start runs a 3-2-1-GO countdown
 * through timed StartTimer calls. The race ends through Won or Loss, called from the finish
 * trigger or from Update when the fuel bar empties; the shared wonlose flag lets only the first of
 * them run. Results go to PlayerPrefs: totals, currency, XP, a level-completion value and
 * characters of the "StarLevel" string. Button handlers load other scenes, some after an ad.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Level20 : MonoBehaviour {

	/// <summary>
	/// Set the first frame the fuel bar reads empty, so the out-of-fuel message and Loss fire once
	/// rather than every frame.
	/// </summary>
	bool AdShowWin;

	public GameObject fuelDamageObject;
	public VehicleFuelBar VFB;
	public GameObject[] _cars;
	public GameObject carInUse;
	public GameObject spawnPointA;
	public GameObject spawnPointB;
	public GameObject wonUI,lossUI;
	public GameObject[] starparticle;

	public Text LostTxt;

	public Text xpGainTxt;
	public Text ColecVDTxt;
	public Text ColecVDLostTxt;
	public Text starTxt;
	GameObject playerCarA;
	GameObject playerCarB;
	public GameObject canvasObj;
	public GameObject CarControl;
	public GameObject arrow;
	public AudioClip sound;

	string levelstar;
	/// <summary>
	/// Countdown step used by StartTimer, decremented on every call: 3, 2, 1, 0 ("GO"), then -1,
	/// where driving controls are switched on.
	/// </summary>
	int timerTime = 3;
	public Text Timer;

	/// <summary>
	/// True once Won or Loss has run; after that, both return at once.
	/// </summary>
	bool wonlose;
	int star;
	public EVP.VehicleController vehicleController;
	public GameObject lightGLow;

	/// <summary>
	/// The prefab whose name matches carChoice is selected, and its index in _cars becomes the
	/// suffix of the FuelPP and DamagePP key names, e.g. a match at _cars[2] stores "FuelPP2". With
	/// no match, carInUse keeps its inspector value and no keys are written.
	/// </summary>
	void Awake(){

		int i =0;

		// Reset here and read back in Won as the star count for this run.
		PlayerPrefs.SetInt("starHit", 0);
		
		foreach(GameObject car in _cars){
			if(car.name == PlayerPrefs.GetString("carChoice")){
				carInUse = car;

				PlayerPrefs.SetString("FuelPP", "FuelPP"+i.ToString());
				PlayerPrefs.SetString("DamagePP", "DamagePP"+i.ToString());

			}

			i++;
		}

		playerCarA = Instantiate(carInUse, spawnPointA.transform.position,spawnPointA.transform.rotation);
		carInUse = playerCarA;
		carInUse.name = "myplayer";
		playerCarA.AddComponent<HitAndRun20>();
		playerCarA.GetComponent<Customizations>().enabled = false;

		// carInUse now points at the spawned player car, so the rival is cloned from that
		// instance, including the HitAndRun20 component just added.
		playerCarB = Instantiate(carInUse, spawnPointB.transform.position,spawnPointB.transform.rotation);
		carInUse = playerCarB;
		carInUse.name = "aiplayer";
		playerCarB.GetComponent<EVP.VehicleStandardInput>().enabled = false;
		MeshRenderer rivalBody = playerCarB.gameObject.transform.Find("CarBody").GetComponent<MeshRenderer>();
		rivalBody.material.SetColor("_Color", new Color(Random.Range(0f, 1f),Random.Range(0f, 1f),Random.Range(0f, 1f),1.0f)); 
		playerCarB.GetComponent<Customizations>().enabled = false;
		// These paths depend on the names "myplayer" and "aiplayer" assigned above; Find returns
		// null if a car has no child named White_glow.
		lightGLow=GameObject.Find("myplayer/White_glow");
		lightGLow.SetActive(false);
		lightGLow=GameObject.Find("aiplayer/White_glow");
		lightGLow.SetActive(false);

		// The AudioSource is added only if missing; star1 to star3 play the clip through it.
		if(GetComponent<AudioSource>() == null){
			gameObject.AddComponent<AudioSource>();
			GetComponent<AudioSource>().clip = sound;
			GetComponent<AudioSource>().Stop();
		}
		vehicleController= GameObject.Find ("myplayer").GetComponent<EVP.VehicleController>();

	}

	void Start(){
		levelstar = PlayerPrefs.GetString("StarLevel");
		// StartTimer runs now and at 1, 2, 3 and 3.2 seconds: five calls for the five countdown
		// branches, the last one enabling CarControl.
		StartTimer();
		Invoke("StartTimer",1);
		Invoke("StartTimer",2);
		Invoke("StartTimer",3);
		Invoke("StartTimer",3.2f);
	}

	
	/// <summary>
	/// A preloaded AppLovin interstitial is preferred, else Unity Ads if ready; either way another
	/// AppLovin interstitial is preloaded, and if neither is available nothing is shown.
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

		CarControl.SetActive (false);
		Destroy(GameObject.Find("myplayer"));
		Destroy(GameObject.Find("aiplayer"));
		fuelDamageObject.SetActive (true);

		// Raises LevelComp to the next of 1, 5 or 20: e.g. 0 becomes 1, 3 becomes 5 and 12 becomes
		// 20, while 20 or more is left unchanged.
		if (PlayerPrefs.GetInt ("LevelComp") < 1) {
			PlayerPrefs.SetInt("LevelComp", 1);
		}else if (PlayerPrefs.GetInt ("LevelComp") < 5) {
			PlayerPrefs.SetInt("LevelComp", 5);
		}else if (PlayerPrefs.GetInt ("LevelComp") < 20) {
			PlayerPrefs.SetInt("LevelComp", 20);
		}

		star = PlayerPrefs.GetInt ("starHit");

		PlayerPrefs.SetInt("WinTotal", PlayerPrefs.GetInt("WinTotal")+1);
		PlayerPrefs.SetInt("EarnedVDollar", PlayerPrefs.GetInt("EarnedVDollar")+500);

		// Index 19 of StarLevel holds this level's star digit. A '0' digit is always replaced by
		// star, a nonzero one only when star is higher, and in those cases a '9' at index 20
		// becomes '0'. E.g. "...09..." with star 2 becomes "...20...". Otherwise nothing is saved.
		if( levelstar[19]=='0' && levelstar[20]=='9') {
			levelstar = levelstar.Remove(19, 1);
			levelstar = levelstar.Insert(19,star.ToString());
			
			levelstar = levelstar.Remove(20, 1);
			levelstar = levelstar.Insert(20,"0");
			PlayerPrefs.SetString("StarLevel", levelstar);
			
		}else if( levelstar[19]=='0' && levelstar[20]!='9') {				
			levelstar = levelstar.Remove(19, 1);
			levelstar = levelstar.Insert(19, star.ToString());
			PlayerPrefs.SetString("StarLevel", levelstar);			
			
		} else if((int.Parse(levelstar[19].ToString()) < star) && levelstar[20]!='9') {
			levelstar = levelstar.Remove(19, 1);
			levelstar = levelstar.Insert(19,star.ToString());
			PlayerPrefs.SetString("StarLevel", levelstar);
		}else if((int.Parse(levelstar[19].ToString()) < star) && levelstar[20]=='9') {
			levelstar = levelstar.Remove(19, 1);
			levelstar = levelstar.Insert(19,star.ToString());
			
			levelstar = levelstar.Remove(20, 1);
			levelstar = levelstar.Insert(20,"0");
			PlayerPrefs.SetString("StarLevel", levelstar);
		}
		
		wonUI.SetActive(true);
		
		Camera.main.transform.position = new Vector3(1000, 1000, 1000);
		canvasObj.SetActive(false);
		Destroy(arrow);
		
		ColecVDTxt.text = PlayerPrefs.GetInt("CollVD").ToString ();

		// 3 stars give 10 XP, 2 give 6, 1 gives 3 and 0 gives 1; star1 to star3 are invoked at 1,
		// 1.5 and 2 seconds so the stars appear one after another.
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
		// Drops any countdown calls still pending, so a loss during the countdown does not later
		// re-enable CarControl.
		CancelInvoke ("StartTimer");

		CarControl.SetActive (false);
		fuelDamageObject.SetActive (true);
		Destroy(GameObject.Find("myplayer"));
		Destroy(GameObject.Find("aiplayer"));

		PlayerPrefs.SetInt("EarnedVDollar", PlayerPrefs.GetInt("EarnedVDollar")+50);
		
		// OutOfFuel is checked first, then FullyDamage; when both are nonzero, LostTxt keeps its
		// current text, such as the fuel message Update sets before calling Loss.
		if (PlayerPrefs.GetInt ("OutOfFuel") == 0) {
			LostTxt.text = "\"Out of Fuel. Please Refill from Garage\"";	
		}else if (PlayerPrefs.GetInt ("FullyDamage") == 0) {
			LostTxt.text = "\"Fully Damage. Please Repair from Garage\"";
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
		Application.LoadLevel("Level20");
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
	/// Shows the text for the current timerTime, then decrements it. At 0 it also turns on the
	/// rival's VehicleRandomInput; below 0 it clears the text and enables CarControl.
	/// </summary>
	public void StartTimer(){
		if(timerTime == 3)
		{
			Timer.text = "3";
		}else if(timerTime == 2)
		{
			Timer.text = "2";
		}else if(timerTime == 1)
		{
			Timer.text = "1";
		}else if(timerTime == 0)
		{
			Timer.text = "GO";
			playerCarB.GetComponent<EVP.VehicleRandomInput>().enabled = true;
		}else{
			Timer.text = string.Empty;
			CarControl.SetActive (true);
		}
		timerTime --;
	}

	/// <summary>
	/// Sets drive on wheels 0 and 1 of the player's controller, found in Awake.
	/// </summary>
	public void FourByFour(bool newValue) {
		vehicleController.wheels[0].drive = newValue;
		vehicleController.wheels[1].drive = newValue;
	}
	/// <summary>
	/// Sets steering on wheels 2 and 3, so the controller needs at least four wheels.
	/// </summary>
	public void FourByFourSteering(bool newValue) {
		vehicleController.wheels[2].steer = newValue;
		vehicleController.wheels[3].steer = newValue;
	}

}
