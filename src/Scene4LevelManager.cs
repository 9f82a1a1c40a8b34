/*
 * Handles the car garage screen. Arrow buttons step the car selection, and Go checks whether the
 * current car is unlocked and fits the chosen level before loading that level. The buy and refill
 * handlers spend the EarnedVDollar preference. Car state is keyed by the CarInUse index read from
 * preferences, and VDForCar and XPForCar hold each car's price and XP threshold as numeric
 * strings. RefillUI must run before RefillUsingVD, because it computes the amount field that the
 * purchase charges.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using UnityEngine;

public class Scene4LevelManager : MonoBehaviour {
	
	public AudioClip sound;
	
	public CarSelect carSelect;
	public CashManager cashManager;
	public GameObject colorPicker;
	
	public GameObject buyCar;
	public GameObject InsufficientVD;
	public GameObject RefillPopUp; 
	public GameObject NeedHigherCar;
	
	public Text VDReq;
	public Text XPRem;
	public Text FuelAmount;
	
	public string [] VDForCar;
	public string [] XPForCar;
	
	public Image fuelBar;
	public Image DamageBar;
	
	public GameObject LoadingTxt;
	 
	float amount;
	float amount2;
	bool ColorBool = false;
	string backLevel;
	int carNo;
	int LevelNo;
	
	void Start () {
		// The clip is assigned only when this method adds the source; handlers pass sound to
		// PlayOneShot directly.
		if (GetComponent<AudioSource>() == null) { 
			gameObject.AddComponent<AudioSource>();
			GetComponent<AudioSource>().clip = sound;
			GetComponent<AudioSource>().Stop(); 
		}
	}
	 
	void Update () {
		
		// A held Escape calls backBtn on every frame until the scene changes.
		if(Input.GetKey(KeyCode.Escape)) {
			backBtn();
		}
	}		
	

	 

	public void next(){
		GetComponent<AudioSource>().PlayOneShot(sound);
		carSelect.showNextBIKE();
		// CarInUse is read after the switch call, so carNo takes whatever value it holds once that
		// call has run.
		carNo = PlayerPrefs.GetInt("CarInUse");
	}
	
	
	public void previous(){
		GetComponent<AudioSource>().PlayOneShot(sound);
		carSelect.showPreviousBIKE();
		carNo = PlayerPrefs.GetInt("CarInUse");
	}
	
	public void setting(){
		GetComponent<AudioSource>().PlayOneShot(sound);
		Application.LoadLevel("Scene7Setting");
	}
	
	public void shop(){ 
	  	GetComponent<AudioSource>().PlayOneShot(sound);
		Application .LoadLevel("Scene6Buy");
	}
	

	public void Go(){
		GetComponent<AudioSource>().PlayOneShot(sound);
		
		int xP = PlayerPrefs.GetInt("xP");
		carNo = PlayerPrefs.GetInt("CarInUse");
		LevelNo = PlayerPrefs.GetInt("LevelNo");
		string selectedLevel = PlayerPrefs.GetString("LevelSeleced");
		string carChoice = PlayerPrefs.GetString("carChoice");
		
		// Enough XP unlocks the car for good with no V$ spent. For example, a threshold of "50"
		// and xP 60 sets that car's CarUnlock key to 1.
		if(int.Parse(XPForCar[carNo]) <= xP){
			PlayerPrefs.SetInt("CarUnlock"+carNo, 1);
		}
		
		// A locked car opens the purchase panel with its price and the XP still missing. For
		// example, a threshold of "50" and xP 20 shows 30.
		if(PlayerPrefs.GetInt("CarUnlock"+carNo) == 0){
			buyCar.SetActive(true);
			VDReq.text = VDForCar[carNo];
			XPRem.text = (int.Parse(XPForCar[carNo])-xP).ToString();
		}else{
			// Each level group accepts a single car name from carChoice. A mismatch shows a native
			// message, and a level outside these groups does nothing. The lock check above uses
			// the CarInUse index, while this match uses the carChoice name.
			if(selectedLevel == "Level1" || selectedLevel == "Level2" || selectedLevel == "Level3" || selectedLevel == "Level4"){
				if(carChoice == "Car_1"){
					LoadingTxt.SetActive(true);
					Application.LoadLevel(PlayerPrefs.GetString("LevelSeleced"));
				}
				else{
					Debug.Log("You need Car 1");
					AndroidMessage.Create("Need another Car" , "You need Car 1");
				}
			}else if(selectedLevel == "Level5" || selectedLevel == "Level10"){
				if(carChoice == "Car_2"){
					LoadingTxt.SetActive(true);
					Application.LoadLevel(PlayerPrefs.GetString("LevelSeleced"));
				}
				else{
					Debug.Log("You need Car 2");
					AndroidMessage.Create("Need another Car" , "You need Car 2");
				}
			}else if(selectedLevel == "Level6" || selectedLevel == "Level7" || selectedLevel == "Level8" || selectedLevel == "Level9"){
				if(carChoice == "Car_3"){
					LoadingTxt.SetActive(true);
					Application.LoadLevel(PlayerPrefs.GetString("LevelSeleced"));
				}	
				else{
					Debug.Log("You need Car 3");
					AndroidMessage.Create("Need another Car" , "You need Car 3");
				}
			}else if(selectedLevel == "Level11" || selectedLevel == "Level12" || selectedLevel == "Level13" || selectedLevel == "Level14"){
				if(carChoice == "Car_4"){
					LoadingTxt.SetActive(true);
					Application.LoadLevel(PlayerPrefs.GetString("LevelSeleced"));
				}
				else{
					Debug.Log("You need Car 4");
					AndroidMessage.Create("Need another Car" , "You need Car 4");
				}
			}else if(selectedLevel == "Level15" || selectedLevel == "Level20"){
				if(carChoice == "Car_5"){
					LoadingTxt.SetActive(true);
					Application.LoadLevel(PlayerPrefs.GetString("LevelSeleced"));
				}
				else{
					Debug.Log("You need Car 5");
					AndroidMessage.Create("Need another Car" , "You need Car 5");
				}
			}else if(selectedLevel == "Level16" || selectedLevel == "Level17" || selectedLevel == "Level18" || selectedLevel == "Level19"){
				if(carChoice == "Car_6"){
					LoadingTxt.SetActive(true);
					Application.LoadLevel(PlayerPrefs.GetString("LevelSeleced"));
				}
				else{
					Debug.Log("You need Car 6");
					AndroidMessage.Create("Need another Car" , "You need Car 6");
				}
			}else if(selectedLevel == "Level21"){
				if(carChoice == "Car_7"){
					LoadingTxt.SetActive(true);
					Application.LoadLevel(PlayerPrefs.GetString("LevelSeleced"));
				}
				else{
					Debug.Log("You need Car 7");
					AndroidMessage.Create("Need another Car" , "You need Car 7");
				}
			}
		}	
	}
	 
	public void ColorPicker(){
		GetComponent<AudioSource>().PlayOneShot(sound);
		// ColorBool starts false, so the first press opens the picker and the next press closes
		// it.
		if(!ColorBool){
			colorPicker.SetActive(true);
		}
		else{
			colorPicker.SetActive(false);
		}
		
		ColorBool =! ColorBool; 
		
	}
	
	public void backBtn(){
		GetComponent<AudioSource>().PlayOneShot(sound);
		Application.LoadLevel("Scene3Level");
	}
	
	public void closeBuyCarUI(){
		GetComponent<AudioSource>().PlayOneShot(sound);
		buyCar.SetActive(false);
	}
	
	public void closeInsufficient(){
		GetComponent<AudioSource>().PlayOneShot(sound);
		InsufficientVD.SetActive(false);
	}
	
	public void BuyVD(){
		GetComponent<AudioSource>().PlayOneShot(sound);
		Application.LoadLevel("Scene6Buy");
	}
	
	public void FreeVD(){
		GetComponent<AudioSource>().PlayOneShot(sound);
		Application.LoadLevel("Scene5FreeVD");
	}
	
	public void BuyCar(){
		carNo = PlayerPrefs.GetInt("CarInUse");
		// The price is parsed from VDForCar on each call. On success, the balance drops, the car
		// unlocks and the cash display is refreshed through cashManager. Cars 2 and 4 also record
		// CarUnlockAchiv.
		if(PlayerPrefs.GetInt("EarnedVDollar") >= int.Parse(VDForCar[carNo])){
			PlayerPrefs.SetInt("EarnedVDollar", PlayerPrefs.GetInt("EarnedVDollar") - int.Parse(VDForCar[carNo]));
			PlayerPrefs.SetInt("CarUnlock"+carNo, 1);
			
			if(carNo == 2){
				PlayerPrefs.SetInt("CarUnlockAchiv", 2);
			}else if(carNo == 4){
				PlayerPrefs.SetInt("CarUnlockAchiv", 4);
			}
			
			buyCar.SetActive(false);
			cashManager.VDUpdate();
		}
		else{
			InsufficientVD.SetActive(true);
		}
	}
	
	public void RefillUI(){
		GetComponent<AudioSource>().PlayOneShot(sound);
		// Cost scales with the missing fuel at 250 V$ for a full tank, so a bar at 0.4 gives 150.
		// The value stays in amount for RefillUsingVD, and the label shows it truncated.
		amount = (1f - fuelBar.fillAmount)*250;
		FuelAmount.text = ((int)amount).ToString() + " V$:";		
		RefillPopUp.SetActive(true);
	}
	
	public void RefillUIClose(){
		GetComponent<AudioSource>().PlayOneShot(sound);
		RefillPopUp.SetActive(false);
	}
	
	public void NeedhigherCarClose(){
		GetComponent<AudioSource>().PlayOneShot(sound);
		NeedHigherCar.SetActive(false);
	}
	
	public void RefillUsingVD(){
		GetComponent<AudioSource>().PlayOneShot(sound);
		carNo = PlayerPrefs.GetInt("CarInUse");
		// amount is whatever RefillUI last computed, or 0 if it has not run, and the charge is
		// truncated to an int. The full tank is saved under "FuelPP" plus the car index.
		if(PlayerPrefs.GetInt("EarnedVDollar") >= amount){
			PlayerPrefs.SetInt("EarnedVDollar", PlayerPrefs.GetInt("EarnedVDollar") - (int)amount);
			fuelBar.fillAmount = 1f;
			PlayerPrefs.SetFloat("FuelPP"+carNo, fuelBar.fillAmount);
			cashManager.VDUpdate();
			RefillPopUp.SetActive(false);
		}
		else{
			InsufficientVD.SetActive(true);
		}
	}
	
	public void RefillUsingADs(){
		// Fills the tank and saves it like RefillUsingVD, but without any V$ check or charge.
		carNo = PlayerPrefs.GetInt("CarInUse");
		fuelBar.fillAmount = 1f;
		PlayerPrefs.SetFloat("FuelPP"+carNo, fuelBar.fillAmount);
		cashManager.VDUpdate();
		RefillPopUp.SetActive(false);
	}
	
}
