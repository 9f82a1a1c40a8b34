/*
 * Runs one driving level. Awake spawns the car chosen in PlayerPrefs under the name "myplayer",
 * attaches HitAndRun3 and caches its VehicleController, and Start then reads the saved star
 * string. Update watches the fuel bar and calls Loss once it empties. Won and Loss share one flag,
 * so only the first of them to run takes effect. Won saves wins, currency, stars and XP to
 * PlayerPrefs and schedules star1 to star3 with Invoke; the other public methods load scenes, show
 * ads or toggle wheel drive and steering.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

	public class Level3 : MonoBehaviour {
		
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
			// Counts positions in _cars, so the matching car's keys become FuelPP<n> and
			// DamagePP<n>; for the third entry n is 2. If no name matches carChoice, carInUse
			// keeps its Inspector value and the keys stay unchanged.
			int carNumberPP = 0;
			// Reset at scene start; Won later reads starHit back as the star count for this run.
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
			// The instance is renamed so that later Find calls for "myplayer", the White_glow
			// child path and the destroy calls in Won and Loss all reach it.
			carInUse = playerCar;
			carInUse.name = "myplayer";
	playerCar.AddComponent<HitAndRun3>().enabled = true;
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

		// Depends on the rename above; FourByFour and FourByFourSteering act on this controller.
		vehicleController = GameObject.Find("myplayer").GetComponent<EVP.VehicleController>();
		}

		void Start()
		{
			// Read in Start, after Awake has run; Won edits this copy and writes it back under
			// StarLevel.
			levelstar = PlayerPrefs.GetString("StarLevel");
		}

		public void ShowADNow(){
			// A preloaded AppLovin interstitial is preferred, then Unity Ads if ready; either path
			// preloads the next interstitial, and if neither is ready nothing shows.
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
			// AdShowWin limits this branch to the first frame the fuel bar reads exactly 0.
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
			// wonlose is shared with Loss, so once either has run, both return at once.
			if(wonlose == true)
				return;
			wonlose = true;
			
			fuelDamageObject.SetActive(true);
			
			star = PlayerPrefs.GetInt("starHit");
			PlayerPrefs.SetInt("WinTotal", PlayerPrefs.GetInt("WinTotal")+1);
			PlayerPrefs.SetInt("EarnedVDollar", PlayerPrefs.GetInt("EarnedVDollar")+500);
			// StarLevel keeps one character per position. This level reads index 2 and resets
			// index 3 to '0' when it holds '9'. Index 2 is overwritten when it is '0' or below
			// star; otherwise nothing is saved. Example with star 2: "33091" goes to "3391",
			// "33291", "3321", then "33201".
			if(levelstar[2] == '0' && levelstar[3] == '9')
			{
				levelstar = levelstar.Remove(2, 1);
				levelstar = levelstar.Insert(2, star.ToString());
				levelstar = levelstar.Remove(3, 1);
				levelstar = levelstar.Insert(3, "0");
				PlayerPrefs.SetString("StarLevel", levelstar);
			}
			else if(levelstar[2] == '0' && levelstar[3] != '9')
			{
				levelstar = levelstar.Remove(2, 1);
				levelstar = levelstar.Insert(2, star.ToString());
				PlayerPrefs.SetString("StarLevel", levelstar);		
			}
			else if(int.Parse(levelstar[2].ToString()) < star && levelstar[3] != '9')
			{
				levelstar = levelstar.Remove(2, 1);
				levelstar = levelstar.Insert(2, star.ToString());
				PlayerPrefs.SetString("StarLevel", levelstar);			
			}
			else if(int.Parse(levelstar[2].ToString()) < star && levelstar[3] == '9')
			{
				levelstar = levelstar.Remove(2, 1);
				levelstar = levelstar.Insert(2, star.ToString());
				levelstar = levelstar.Remove(3, 1);
				levelstar = levelstar.Insert(3, "0");
				PlayerPrefs.SetString("StarLevel", levelstar);			
			}
			
			wonUI.SetActive(true);
			Camera.main.transform.position = new Vector3(1000,1000,1000);
			canvasObj.SetActive(false);
			CarControl.SetActive(false);			
			Destroy(GameObject.Find("myplayer"));

			Destroy(arrow);
			ColecVDTxt.text = PlayerPrefs.GetInt("CollVD").ToString();
			// 3 stars give 10 XP, 2 give 6, 1 gives 3 and 0 gives 1; any other value adds nothing.
			// Invoke reveals the stars at 1, 1.5 and 2 seconds.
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

			// A loss pays 50, against 500 for a win.
			PlayerPrefs.SetInt("EarnedVDollar", PlayerPrefs.GetInt("EarnedVDollar")+50);

		// The message follows the first of OutOfFuel or FullyDamage that is 0; if neither is 0, it
		// reads Try again.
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
			// Reloading by name reruns Awake, which spawns a fresh car and resets starHit.
			Application.LoadLevel("Level3");
		}
		
		public void Garage()
		{
			// Ads are skipped whenever noAds is nonzero; the scene load happens either way.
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
			// Run through Invoke from Won. Each star method lights the particle at its index and
			// plays sound on the AudioSource that Awake ensures exists.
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
		// Indices are fixed, so wheels must hold at least four entries for this method and the
		// steering one below.
		vehicleController.wheels[1].drive = newValue;
	}

	public void FourByFourSteering(bool newValue)
	{
		// Rear steering
		vehicleController.wheels[2].steer = newValue;
		vehicleController.wheels[3].steer = newValue;
	}
	}
