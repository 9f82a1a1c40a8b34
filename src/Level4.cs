/*
 * Runs another driving level with the same flow. Awake spawns the chosen car as "myplayer" with
 * HitAndRun4 attached, and Start loads the star string. Update ends the run through Loss when the
 * fuel bar empties. Won and Loss are guarded by one shared flag. Won records rewards and this
 * level's star digit in PlayerPrefs and times the star reveal with Invoke; the other public
 * methods change scenes, show ads or switch wheel drive and steering.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

	public class Level4 : MonoBehaviour {
		
		public GameObject fuelDamageObject;
		public VehicleFuelBar VFB;
		
		public GameObject[] _cars;
		public GameObject carInUse;
		public GameObject spawnPoint;
		public GameObject wonUI, lossUI;
		public GameObject[] starparticle;
		public Text LostTxt, xpGainTxt, ColecVDTxt, ColecVDLostTxt;
		GameObject playerCar;
		
		public GameObject canvasObj;
		public GameObject CarControl;
		
		public GameObject arrow;
		        public AudioClip sound;
		private string levelstar;
		int star;
		bool wonlose;
		public Text starTxt;
		public Text Timer;
		bool oneTime2;
		public EVP.VehicleController vehicleController;
		public GameObject lightGLow;

		bool AdShowWin;
		void Awake()
		{
			// Each car's position in _cars names its keys, so the second entry yields FuelPP1 and
			// DamagePP1. If nothing matches carChoice, carInUse keeps its Inspector value.
			int carNumberPP = 0;
			// Cleared here; Won reads starHit as the stars earned in this run.
			PlayerPrefs.SetInt("starHit",0);
			
			foreach(GameObject car in _cars)
			{
				if(car.name == PlayerPrefs.GetString("carChoice"))
				{
					carInUse = car;
					PlayerPrefs.SetString("FuelPP","FuelPP"+carNumberPP.ToString());
					PlayerPrefs.SetString("DamagePP","DamagePP"+carNumberPP.ToString());
				}	
				carNumberPP++;
			}	
			playerCar = Instantiate(carInUse, spawnPoint.transform.position, spawnPoint.transform.rotation);
			// Renamed so that Find calls for "myplayer" and "myplayer/White_glow" and the destroy
			// calls in Won and Loss locate this instance.
			carInUse = playerCar;
			carInUse.name = "myplayer";
	playerCar.AddComponent<HitAndRun4>().enabled = true;
	playerCar.GetComponent<Customizations>().enabled = false;

			lightGLow = GameObject.Find("myplayer/White_glow");
			lightGLow.SetActive(false);
	
		//if audio is not added before added it
		if(GetComponent<AudioSource>() == null)
		{
			//add the audio
			gameObject.AddComponent<AudioSource>();
			GetComponent<AudioSource>().clip = sound;
			GetComponent<AudioSource>().Stop();
		}

		// Must run after the rename; both wheel toggle methods use this controller.
		vehicleController = GameObject.Find("myplayer").GetComponent<EVP.VehicleController>();
		}

		void Start()
		{
			// Won edits this copy and saves it back under StarLevel.
			levelstar = PlayerPrefs.GetString("StarLevel");
		}

		public void ShowADNow(){
			// AppLovin goes first if preloaded, else Unity Ads if ready, and another interstitial
			// is preloaded after either; with neither ready, no ad shows.
			if(AppLovin.HasPreloadedInterstitial())
			{
				AppLovin.ShowInterstitial();
				AppLovin.PreloadInterstitial();
			}
			else if(Advertisement.IsReady())
			{
				Advertisement.Show();
				AppLovin.PreloadInterstitial();
			}
		}

		void Update () 
		{
			// The AdShowWin flag lets this run only on the first frame with an empty bar.
			if(VFB.verticle.fillAmount == 0 && !AdShowWin)// only once
			{
				AdShowWin = true;
				AndroidMessage.Create("Out of Fuel","Please Refill from Garage");
				LostTxt.text = "\"Out of Fuel. Please Refill from Garage\"";
				Loss ();
			}
			if (Input.GetKey (KeyCode.Escape)) {
				Application.LoadLevel("Scene3Level");
			}
		}
		
		public void Won()
		{
			// The flag is shared with Loss, so only the first outcome is applied.
			if(wonlose == true)
				return;
			wonlose = true;
			
			fuelDamageObject.SetActive(true);
			
			star = PlayerPrefs.GetInt("starHit");
			PlayerPrefs.SetInt("WinTotal", PlayerPrefs.GetInt("WinTotal")+1);
			PlayerPrefs.SetInt("EarnedVDollar", PlayerPrefs.GetInt("EarnedVDollar")+500);
			// This level's digit sits at index 3 of StarLevel, and index 4 is set to '0' when it
			// holds '9'. Index 3 is replaced when it is '0' or below star; otherwise nothing is
			// saved. Example with star 2: "33309" goes to "3339", "33329", "3332", then "33320".
			if(levelstar[3] == '0' && levelstar[4] == '9')
			{
				levelstar = levelstar.Remove(3, 1);
				levelstar = levelstar.Insert(3, star.ToString());
				levelstar = levelstar.Remove(4, 1);
				levelstar = levelstar.Insert(4, "0");
				PlayerPrefs.SetString("StarLevel", levelstar);
			}
			else if(levelstar[3] == '0' && levelstar[4] != '9')
			{
				levelstar = levelstar.Remove(3, 1);
				levelstar = levelstar.Insert(3, star.ToString());
				PlayerPrefs.SetString("StarLevel", levelstar);		
			}
			else if(int.Parse(levelstar[3].ToString()) < star && levelstar[4] != '9')
			{
				levelstar = levelstar.Remove(3, 1);
				levelstar = levelstar.Insert(3, star.ToString());
				PlayerPrefs.SetString("StarLevel", levelstar);			
			}
			else if(int.Parse(levelstar[3].ToString()) < star && levelstar[4] == '9')
			{
				levelstar = levelstar.Remove(3, 1);
				levelstar = levelstar.Insert(3, star.ToString());
				levelstar = levelstar.Remove(4, 1);
				levelstar = levelstar.Insert(4, "0");
				PlayerPrefs.SetString("StarLevel", levelstar);			
			}
			
			wonUI.SetActive(true);
			Camera.main.transform.position = new Vector3(1000,1000,1000);
			canvasObj.SetActive(false);
			CarControl.SetActive(false);			
			Destroy(GameObject.Find("myplayer"));

			Destroy(arrow);
			ColecVDTxt.text = PlayerPrefs.GetInt("CollVD").ToString();
			// XP by stars: 3 gives 10, 2 gives 6, 1 gives 3, 0 gives 1, and any other value gives
			// none. The star methods fire 1, 1.5 and 2 seconds later.
			if(star == 3)
			{
				xpGainTxt.text = "10";
				PlayerPrefs.SetInt("xP",PlayerPrefs.GetInt("xP")+10);
				Invoke("star1",1);
				Invoke("star2",1.5f);
				Invoke("star3",2);
			}
			else if(star == 2)
			{
				PlayerPrefs.SetInt("xP",PlayerPrefs.GetInt("xP")+6);
				xpGainTxt.text = "6";
				Invoke("star1",1);
					Invoke("star2",1.5f);
			}
			else if(star == 1)
			{
				PlayerPrefs.SetInt("xP",PlayerPrefs.GetInt("xP")+3);
				xpGainTxt.text = "3";
				Invoke("star1",1);
			}
			else if(star == 0)
			{
				PlayerPrefs.SetInt("xP",PlayerPrefs.GetInt("xP")+1);
				xpGainTxt.text = "1";
			}
		}
		
		public void Loss()
		{
			if(wonlose == true)
				return;
			wonlose = true;
			fuelDamageObject.SetActive(true);
			
			CarControl.SetActive(false);
			GameObject copCar = GameObject.Find("copCar");
			Destroy(copCar);
			
			
			copCar = GameObject.Find("Cop_1");
			Destroy(copCar);			
			copCar = GameObject.Find("Cop_2");
			Destroy(copCar);

			// A loss still adds 50, compared with 500 for a win.
			PlayerPrefs.SetInt("EarnedVDollar", PlayerPrefs.GetInt("EarnedVDollar")+50);

		// OutOfFuel is checked before FullyDamage; whichever is 0 first picks the text, and
		// otherwise it reads Try again.
		if(PlayerPrefs.GetInt("OutOfFuel") == 0)
		{
			LostTxt.text = "\"Out of Fuel. Please Refill from Garage\"";
		}
		else
		if(PlayerPrefs.GetInt("FullyDamage") == 0)
		{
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
		
		public void menu()
		{
			Application.LoadLevel("Scene2Main");
		}
		
		public void Restart()
		{
			// Reloading reruns Awake, which gives a new car and a zeroed starHit.
			Application.LoadLevel("Level4");
		}
		
		public void Garage()
		{
			// A nonzero noAds skips the ad, but the scene still loads.
			if(PlayerPrefs.GetInt("noAds") == 0)
			{
				ShowADNow();
			}
			Application.LoadLevel("Scene4CarShop");
		}
		
		public void next()
		{
			if(PlayerPrefs.GetInt("noAds") == 0)
			{
				ShowADNow();
			}
				Application.LoadLevel("Scene3Level");
		}

		public void star1()
		{
			// Invoked from Won; each method shows its star text, enables the particle at the same
			// index and plays sound once.
			starTxt.text = "★ ☆ ☆";
			starparticle[0].SetActive(true);
		GetComponent<AudioSource>().PlayOneShot(sound);
		}
		public void star2()
		{
			starTxt.text = "★ ★ ☆";
			starparticle[1].SetActive(true);
		GetComponent<AudioSource>().PlayOneShot(sound);
		}
		public void star3()
		{
			starTxt.text = "★ ★ ★";
			starparticle[2].SetActive(true);
		GetComponent<AudioSource>().PlayOneShot(sound);
		}
		public void HomeBtn()
{
	Application.LoadLevel("Scene2Main");
}
public void FourByFour(bool newValue)
	{
		// Front wheel drive
		vehicleController.wheels[0].drive = newValue;
		// Wheel indices are hard-coded, so wheels needs at least four entries for this method and
		// the steering one.
		vehicleController.wheels[1].drive = newValue;
	}

	public void FourByFourSteering(bool newValue)
	{
		// Rear steering
		vehicleController.wheels[2].steer = newValue;
		vehicleController.wheels[3].steer = newValue;
	}
	}
