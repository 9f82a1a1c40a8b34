/*
 * Runs one level: it spawns the player's chosen car, watches its fuel bar, and ends the run
 * through Won or Loss. Won and Loss share the wonlose flag, so only the first one to run takes
 * effect. Awake builds the car and its per-car save keys, and Start reads the saved star string.
 * Won updates that string and the XP and currency totals in PlayerPrefs, then shows the win panel.
 * Button handlers reload the level, change scene (sometimes trying an ad first) or toggle which
 * wheels drive and steer.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using EVP;

public class Level13 : MonoBehaviour {
  /// <summary>
  /// Latches the empty-fuel check in Update, so the popup and Loss fire once instead of every
  /// frame.
  /// </summary>
  private bool AdShowWin;
  public GameObject fuelDamageObject;
  public VehicleFuelBar VFB;
  public GameObject[] _cars;
  public GameObject carInUse;
  public GameObject spawnPoint;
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
  /// Saved star string read in Start. Won edits the characters at indexes 12 and 13 and writes it
  /// back.
  /// </summary>
  string levelstar;
  int star;
  /// <summary>
  /// Set by whichever of Won or Loss runs first; the other then returns at once.
  /// </summary>
  bool wonlose;
  public Text Timer;
  public float time = 90;
  bool oneTime2;
	public GameObject lightGLow;
  bool timeStartBool;
  public VehicleController vehicleController;


  void Awake () {
   // Counts every car, not only the match, so the key suffix is the chosen car's position in
   // _cars: the third entry gives "FuelPP2" and "DamagePP2". If several names match, the last one
   // wins; if none match, carInUse keeps its inspector value.
   int i=0;
   // Reset for each attempt; Won reads it back as the star count.
   PlayerPrefs.SetInt("starHit", 0);
    foreach(GameObject car in _cars){
               
                if(car.name == PlayerPrefs.GetString("carChoice")){
               
                carInUse = car;
                PlayerPrefs.SetString("FuelPP", "FuelPP"+i.ToString());
                PlayerPrefs.SetString("DamagePP", "DamagePP"+i.ToString());
                  
                    }
              i++;
      }
         playerCar = Instantiate(carInUse, spawnPoint.transform.position, spawnPoint.transform.rotation);
         // The rename has to happen before the Find calls below, because their "myplayer/..."
         // paths only resolve against this name.
         carInUse = playerCar;
         carInUse.name = "myplayer";
         playerCar.AddComponent<HitAndRun13>().enabled =  true;
         playerCar.GetComponent<Customizations>().enabled =  false;
     
      lightGLow= GameObject.Find("myplayer/White_glow");
      lightGLow.SetActive(false);

			GameObject.Find("myplayer/WaterMelon").SetActive(true);
			GameObject.Find("myplayer/WaterMelon1").SetActive(true);
			GameObject.Find("myplayer/WaterMelon2").SetActive(true);
      GameObject.Find("myplayer/LostTrigger1").SetActive (true);
      
      // The AudioSource is added only when missing; star1 to star3 later play the clip through it
      // with PlayOneShot.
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
            // Prefers a preloaded AppLovin interstitial and otherwise falls back to Unity Ads when
            // one is ready. After either is shown, another AppLovin interstitial is preloaded; if
            // neither is available, nothing is shown.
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
               // Loss picks its own message from the OutOfFuel and FullyDamage prefs, so this text
               // is replaced as soon as Loss runs.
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
            // The digit at index 12 is overwritten only when it is '0' or lower than the new star
            // count, so the saved value never drops. A stored '2' with star 3 becomes '3'; a
            // stored '3' with star 2 is left alone. When index 13 holds '9', it is also set to
            // '0'. int.Parse expects a digit at index 12.
            if(levelstar[12]=='0' && levelstar[13] == '9')
            {
                levelstar = levelstar.Remove(12,1);
                levelstar = levelstar.Insert(12,star.ToString());
                 
                
                levelstar = levelstar.Remove(13,1);
                levelstar = levelstar.Insert(13,"0");
                
                PlayerPrefs.SetString("StarLevel",levelstar);
                
            }
            else if (levelstar[12]=='0' && levelstar[13] != '9') {
           
                levelstar = levelstar.Remove(12,1);
                levelstar = levelstar.Insert(12,star.ToString());
 
                PlayerPrefs.SetString("StarLevel", levelstar);
                
            }
            else if(int.Parse(levelstar[12].ToString())<star && levelstar[13] != '9') {
            
                levelstar = levelstar.Remove(12, 1);
                levelstar = levelstar.Insert(12, star.ToString());
 
                PlayerPrefs.SetString("StarLevel",levelstar);
                
            }
else if(int.Parse(levelstar[12].ToString())<star && levelstar[13] == '9') {

                levelstar = levelstar.Remove(12,1);
                levelstar = levelstar.Insert(12,star.ToString());

                levelstar = levelstar.Remove(13,1);
                levelstar = levelstar.Insert(13,"0");

                PlayerPrefs.SetString("StarLevel",levelstar);
                
            } 
              
  
  wonUI.SetActive(true);
  // Moves the camera far from the level, since the car is destroyed just below and the result
  // panel takes over.
  Camera.main.transform.position = new Vector3(1000,1000,1000);
  canvasObj.SetActive(false);
  CarControl.SetActive(false);
  Destroy(GameObject.Find("myplayer"));
  Destroy(arrow);
  ColecVDTxt.text = PlayerPrefs.GetInt("CollVD").ToString();
  
   // XP by stars: 3 gives 10, 2 gives 6, 1 gives 3 and 0 gives 1; any other value awards nothing
   // and leaves the XP text unchanged. The staggered Invoke calls reveal one star every half
   // second, starting at one second.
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
	// A loss still pays 50 into EarnedVDollar, against 500 for a win.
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
 
			Application.LoadLevel("Level13");
			 
			}
	 public void Garage(){
 // An ad is attempted only while the noAds pref is 0, and the scene load follows straight after
 // the call.
 if(PlayerPrefs.GetInt("noAds")== 0) {
         ShowADNow();
          } 
            
         
			Application.LoadLevel("Scene4CarShop");
			 
			}
				 public void next(){
         if(PlayerPrefs.GetInt("noAds")== 0) {
         ShowADNow();
          } 
			Application.LoadLevel("Scene3Level");
			 
			} 
/// <summary>
/// Each star method updates the label, enables the particle object at its own index and plays the
/// clip through the AudioSource set up in Awake.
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
        // Needs a controller with at least four wheels. Indexes 0 and 1 take the drive flag here,
        // and FourByFourSteering sets the steer flag on 2 and 3.
        vehicleController.wheels[0].drive = newValue;
        vehicleController.wheels[1].drive = newValue;
    }

    public void FourByFourSteering(bool newValue)
    {
        vehicleController.wheels[2].steer = newValue;
        vehicleController.wheels[3].steer = newValue;
    }
}
