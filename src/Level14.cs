/*
 * Runs one level whose start point comes from the saved Level14Pos value, which picks one of three
 * spawn points; a reset button appears when that value is 1 or 2. The player's chosen car is
 * spawned there, its fuel bar is watched, and the run ends through Won or Loss. Won and Loss share
 * the wonlose flag, so only the first one to run takes effect. Won records stars at indexes 13 and
 * 14 of the saved star string and adds XP and currency in PlayerPrefs. The buttons reload the
 * level, reset the start point, change scene (sometimes trying an ad first) or toggle which wheels
 * drive and steer.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using EVP;
public class Level14 : MonoBehaviour {
  /// <summary>
  /// Latches the empty-fuel check in Update, so the popup and Loss fire only once.
  /// </summary>
  private bool AdShowWin;
  public GameObject fuelDamageObject;
  public VehicleFuelBar VFB;
  public GameObject[] _cars;
  public GameObject carInUse;
  public GameObject spawnPoint1;
  public GameObject spawnPoint2;
  public GameObject spawnPoint3;
  public GameObject resetBtn;
  public GameObject wonUI;
  public GameObject lossUI;
  public GameObject[] starparticle;
  public Text LostTxt, xpGainTxt, ColecVDTxt, ColecVDLostTxt, starTxt;
  GameObject playerCar;
  public GameObject canvasObj;
  public GameObject CarControl;
  public GameObject arrow;
  public AudioClip sound;
  /// <summary>
  /// Saved star string read in Start. Won edits the characters at indexes 13 and 14 and writes it
  /// back.
  /// </summary>
  string levelstar;
  int star;
  /// <summary>
  /// Set by whichever of Won or Loss runs first; the other then returns without doing anything.
  /// </summary>
  bool wonlose;
  public Text Timer;
  public float time = 90;
  bool oneTime2;
	public GameObject lightGLow;
  bool timeStartBool;
  public VehicleController vehicleController;


  void Awake () {
    // Gives a first run position 0, which selects spawnPoint1 below.
    if(!PlayerPrefs.HasKey("Level14Pos")){
    PlayerPrefs.SetInt("Level14Pos", 0);
    }
    
    // The reset button is shown only when the saved position is not the first spawn point.
    if(PlayerPrefs.GetInt("Level14Pos") == 1 ||PlayerPrefs.GetInt("Level14Pos") == 2){
    resetBtn.SetActive(true);
    }

   // Counts every car, so the key suffix is the chosen car's index in _cars; for example, the
   // first entry gives "FuelPP0". If several names match, the last one wins; if none match,
   // carInUse keeps its inspector value.
   int i=0;
   PlayerPrefs.SetInt("starHit", 0);
    foreach(GameObject car in _cars){
               
                if(car.name == PlayerPrefs.GetString("carChoice")){
               
                carInUse = car;
                PlayerPrefs.SetString("FuelPP", "FuelPP"+i.ToString());
                PlayerPrefs.SetString("DamagePP", "DamagePP"+i.ToString());
                  
                    }
              i++;
      }
      // Saved position 0 uses spawnPoint1, 1 uses spawnPoint2 and 2 uses spawnPoint3.
      if(PlayerPrefs.GetInt("Level14Pos") == 0){
      playerCar = Instantiate(carInUse, spawnPoint1.transform.position, spawnPoint1.transform.rotation);
      }else if(PlayerPrefs.GetInt("Level14Pos") == 1){
      playerCar = Instantiate(carInUse, spawnPoint2.transform.position, spawnPoint2.transform.rotation);
      }else if(PlayerPrefs.GetInt("Level14Pos") == 2){
      playerCar = Instantiate(carInUse, spawnPoint3.transform.position, spawnPoint3.transform.rotation);
      }
         carInUse = playerCar;
         // The "myplayer" name must be set before the Find calls below, whose child paths depend
         // on it.
         carInUse.name = "myplayer";
         playerCar.AddComponent<HitAndRun14>().enabled =  true;
         playerCar.GetComponent<Customizations>().enabled =  false;
     
      lightGLow= GameObject.Find("myplayer/White_glow");
      lightGLow.SetActive(false);

			// This level turns the six WaterMelon children and LostTrigger1 off on the spawned
			// car.
			GameObject.Find("myplayer/WaterMelon").SetActive(false);
			GameObject.Find("myplayer/WaterMelon1").SetActive(false);
			GameObject.Find("myplayer/WaterMelon2").SetActive(false);
      GameObject.Find("myplayer/WaterMelon3").SetActive(false);
      GameObject.Find("myplayer/WaterMelon4").SetActive(false);
      GameObject.Find("myplayer/WaterMelon5").SetActive(false);

      GameObject.Find("myplayer/LostTrigger1").SetActive (false);
      
      // The AudioSource is added only once and is given the clip that the star methods replay.
      if(GetComponent<AudioSource>() == null){
         gameObject.AddComponent<AudioSource>();
         GetComponent<AudioSource>().clip = sound;
         GetComponent<AudioSource>().Stop();
         }

      vehicleController = GameObject.Find("myplayer").GetComponent<VehicleController>();  
    }

  // Use this for initialization
  void Start () {
  	levelstar=PlayerPrefs.GetString("StarLevel");
    }
    
    public void ShowADNow() {
            // Tries a preloaded AppLovin interstitial first, then Unity Ads if one is ready, and
            // preloads the next AppLovin interstitial after either is shown. If neither is
            // available, no ad appears.
            if (AppLovin.HasPreloadedInterstitial()){
                AppLovin.ShowInterstitial();
                AppLovin.PreloadInterstitial();
            }
            else
            if (Advertisement.IsReady())  
            {
                Advertisement.Show();
                AppLovin.PreloadInterstitial();
            }
            
           
    }
  
  // Update is called once per frame
  void Update () {
    if(VFB.verticle.fillAmount == 0 && !AdShowWin){
              AdShowWin = true;
               AndroidMessage.Create("Out of Fuel", "Please Refill from Garage");
               // Loss sets LostTxt again from the OutOfFuel and FullyDamage prefs, so this text
               // does not survive the call.
               LostTxt.text = "\"Out of Fuel. Please Refill from Garage\"";
              Loss();
    }
    
     if (Input.GetKey(KeyCode.Escape))
         {
            Application.LoadLevel("Scene3Level");
         }
    
    }
  
  public void Won(){
  if(wonlose)return;
     wonlose = true;
     fuelDamageObject.SetActive(true);
    star=PlayerPrefs.GetInt("starHit");
  PlayerPrefs.SetInt("WinTotal",PlayerPrefs.GetInt("WinTotal")+1);
                PlayerPrefs.SetInt("EarnedVDollar",PlayerPrefs.GetInt("EarnedVDollar")+500);                 
            // The digit at index 13 changes only when it is '0' or lower than the new star count,
            // so the saved value never falls. For example, '1' with star 2 becomes '2', while '3'
            // with star 1 stays '3'. A '9' at index 14 is reset to '0' in the matching branches.
            // Index 13 must hold a digit for int.Parse.
            if(levelstar[13]=='0' && levelstar[14] == '9')
            {
                levelstar = levelstar.Remove(13,1);
                levelstar = levelstar.Insert(13,star.ToString());
                 
                
                levelstar = levelstar.Remove(14,1);
                levelstar = levelstar.Insert(14,"0");
                
                PlayerPrefs.SetString("StarLevel",levelstar);
                
            }
            else if (levelstar[13]=='0' && levelstar[14] != '9') {
           
                levelstar = levelstar.Remove(13,1);
                levelstar = levelstar.Insert(13,star.ToString());
 
                PlayerPrefs.SetString("StarLevel", levelstar);
                
            }
            else if(int.Parse(levelstar[13].ToString())<star && levelstar[14] != '9') {
            
                levelstar = levelstar.Remove(13, 1);
                levelstar = levelstar.Insert(13, star.ToString());
 
                PlayerPrefs.SetString("StarLevel",levelstar);
                
            }
else if(int.Parse(levelstar[13].ToString())<star && levelstar[14] == '9') {

                levelstar = levelstar.Remove(13,1);
                levelstar = levelstar.Insert(13,star.ToString());

                levelstar = levelstar.Remove(14,1);
                levelstar = levelstar.Insert(14,"0");

                PlayerPrefs.SetString("StarLevel",levelstar);
                
            } 
              
  
  wonUI.SetActive(true);
  // The camera is moved far off, since the car is destroyed right after and the win panel is shown
  // instead.
  Camera.main.transform.position = new Vector3(1000,1000,1000);
  canvasObj.SetActive(false);
  CarControl.SetActive(false);
  Destroy(GameObject.Find("myplayer"));
  Destroy(arrow);
  ColecVDTxt.text = PlayerPrefs.GetInt("CollVD").ToString();
  
   // XP by stars: 3 gives 10, 2 gives 6, 1 gives 3 and 0 gives 1; any other value adds nothing.
   // The Invoke calls reveal stars at 1.0, 1.5 and 2.0 seconds, one for each earned star.
   if(star==3){
    xpGainTxt.text = "10";
     PlayerPrefs.SetInt("xP",PlayerPrefs.GetInt("xP") + 10);
     Invoke("star1",1.0f);
     Invoke("star2",1.5f);
     Invoke("star3",2.0f);
     }
   else if(star==2){
   PlayerPrefs.SetInt("xP",PlayerPrefs.GetInt("xP") + 6);
    xpGainTxt.text = "6";
     Invoke("star1",1.0f);
     Invoke("star2",1.5f);
     }
   else if(star==1){
     PlayerPrefs.SetInt("xP",PlayerPrefs.GetInt("xP") + 3);
     xpGainTxt.text = "3";
     Invoke("star1",1.0f);
     }
   else if(star==0){
   PlayerPrefs.SetInt("xP",PlayerPrefs.GetInt("xP") + 1);
     xpGainTxt.text = "1";
     }
   
  
  }
  
 public void Loss(){
  if(wonlose)return;
  wonlose = true;
     fuelDamageObject.SetActive(true);
	CarControl.SetActive(false);
	Destroy(GameObject.Find("copCar"));
	Destroy(GameObject.Find("Cop_1"));
	Destroy(GameObject.Find("Cop_2"));
	// A loss adds 50 to EarnedVDollar, against 500 for a win.
	PlayerPrefs.SetInt("EarnedVDollar",PlayerPrefs.GetInt("EarnedVDollar") + 50);
		if(PlayerPrefs.GetInt("OutOfFuel") == 0){
		
		LostTxt.text = "\"Out of Fuel. Please Refill from Garage\"";
	}else if(PlayerPrefs.GetInt("FullyDamage") == 0){
		
		LostTxt.text = "\"Fully Damage. Please Repair from Garage\"";
	}else{
		LostTxt.text = "\"Try again\"";
	}
	ColecVDLostTxt.text = PlayerPrefs.GetInt("CollVD").ToString();
	lossUI.SetActive(true);
  Camera.main.transform.position = new Vector3(1000,1000,1000);
  canvasObj.SetActive(false);
  Destroy(GameObject.Find("myplayer"));
  Destroy(arrow);
 }
 public void menu(){
 
			Application.LoadLevel("Scene2Main");
			 
			}
			
 public void Restart(){
 
			Application.LoadLevel("Level14");
			 
			}
			
 /// <summary>
 /// Sets the saved position back to 0, so the reload spawns at spawnPoint1 and Awake leaves the
 /// reset button hidden.
 /// </summary>
 public void ResetMis(){
      PlayerPrefs.SetInt("Level14Pos", 0);
			Application.LoadLevel("Level14");
			 
			}
	 public void Garage(){
 if(PlayerPrefs.GetInt("noAds")== 0) {
         ShowADNow();
          } 
            
         
			Application.LoadLevel("Scene4CarShop");
			 
			}
				 public void next(){
 // An ad is tried only while the noAds pref is 0, and the level list loads right after.
 if(PlayerPrefs.GetInt("noAds")== 0) {
         ShowADNow();
          } 
			Application.LoadLevel("Scene3Level");
			 
			} 
/// <summary>
/// Each star method sets the label, enables the particle object at the matching index and plays the
/// clip once.
/// </summary>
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
public void FourByFour(bool newValue)
    {
        // Expects at least four wheels: 0 and 1 receive the drive flag here, and 2 and 3 receive
        // the steer flag in FourByFourSteering.
        vehicleController.wheels[0].drive = newValue;
        vehicleController.wheels[1].drive = newValue;
    }

    public void FourByFourSteering(bool newValue)
    {
        vehicleController.wheels[2].steer = newValue;
        vehicleController.wheels[3].steer = newValue;
    }
}
