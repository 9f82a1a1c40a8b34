/*
 * Runs a two-car race level. Awake picks the prefab in _cars whose name equals the saved
 * carChoice, stores its index in the FuelPP and DamagePP keys, and spawns a player car named
 * myplayer and a rival named aiplayer with a random body colour. Start drives a countdown through
 * timed StartTimer calls, which releases the rival at GO and the player's controls one tick later.
 * Won and Loss are reached from a trigger or from an empty fuel bar in Update. They share the
 * wonlose flag, so only the first call ends the round; it then writes rewards and star progress to
 * PlayerPrefs and shows the result panel. The remaining public methods load scenes, some after an
 * ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level5 : MonoBehaviour
{
	/// <summary>
	/// Set once the empty-fuel check in Update has fired, so the message and Loss run only on the
	/// first frame the bar reads zero.
	/// </summary>
	private bool AdShowWin;
	public GameObject fuelDamageObject;
	public VehicleFuelBar VFB;
	public GameObject[] _cars;
	public GameObject carInUse;
	public GameObject spawnPointA;
	public GameObject spawnPointB;
	public GameObject wonUI;
	public GameObject lossUI;
	public GameObject[] starparticle;
	public Text LostTxt;
	public Text xpGainTxt;
	public Text ColecVDTxt;
	public Text ColecVDLostTxt;
	public Text starTxt;
	private GameObject playerCarA;
	private GameObject playerCarB;
	public GameObject canvasObj;
	public GameObject CarControl;
	public GameObject arrow;
	public AudioClip sound;
	private string levelstar;
	public Text Timer;
	/// <summary>
	/// Countdown step read by StartTimer: 3, 2 and 1 show digits, 0 shows GO, and anything lower
	/// clears the text and enables the controls. It is decremented on every call.
	/// </summary>
	private int timerTime = 3;
	/// <summary>
	/// Set by whichever of Won or Loss runs first; after that, both return immediately.
	/// </summary>
	private bool wonlose;
	private int star;
	public EVP.VehicleController vehicleController;
	public GameObject lightGLow;
	
	private void Awake ()
	{
		int _count = 0;
		PlayerPrefs.SetInt ("starHit", 0);
		
		// _count is each prefab's array index, so a match on the third entry stores "FuelPP2" and
		// "DamagePP2". If no name matches, carInUse keeps its Inspector value.
		foreach (var car in _cars) {
			if (car.name == PlayerPrefs.GetString ("carChoice")) {
				carInUse = car;
				PlayerPrefs.SetString ("FuelPP", "FuelPP" + _count.ToString ());
				PlayerPrefs.SetString ("DamagePP", "DamagePP" + _count.ToString ());
			}
			_count++;
		}
	
		playerCarA = Instantiate (carInUse, spawnPointA.transform.position, spawnPointA.transform.rotation); 
		carInUse = playerCarA;
		carInUse.name = "myplayer";
        playerCarA.AddComponent<HitAndRun5>();
        playerCarA.GetComponent<Customizations>().enabled=false;
		
		// carInUse now refers to the spawned player, so the rival is cloned from that instance and
		// also carries the HitAndRun5 component added above. Its standard input is disabled so it
		// waits for the countdown.
		playerCarB = Instantiate (carInUse, spawnPointB.transform.position, spawnPointB.transform.rotation); 
		carInUse = playerCarB;
		carInUse.name = "aiplayer";
		playerCarB.GetComponent<EVP.VehicleStandardInput> ().enabled = false;
		MeshRenderer rivalBody = playerCarB.gameObject.transform.Find ("CarBody").GetComponent <MeshRenderer> ();
		rivalBody.material.SetColor ("_Color", new Color (Random.Range (0.0f, 1.0f), Random.Range (0.0f, 1.0f), Random.Range (0.0f, 1.0f), 1.0f));
        // Path lookup finds the White_glow child under the object named myplayer; the same is done
        // for aiplayer below.
        lightGLow = GameObject.Find("myplayer/White_glow");
        lightGLow.SetActive(false);
        playerCarB.GetComponent<Customizations>().enabled = false;
		
		if (GetComponent<AudioSource>() == null) {
			gameObject.AddComponent<AudioSource>();
			GetComponent<AudioSource>().clip = sound;
			GetComponent<AudioSource>().Stop();
		}
        // Cached for FourByFour and FourByFourSteering.
        vehicleController = GameObject.Find("myplayer").GetComponent<EVP.VehicleController>();
        lightGLow = GameObject.Find("aiplayer/White_glow");
        lightGLow.SetActive(false);
	}

	void Start ()
	{
        levelstar = PlayerPrefs.GetString ("StarLevel");

        // Five calls, at 0, 1, 2, 3 and 3.2 seconds, walk timerTime from 3 down to -1. They show
        // "3", "2", "1" and "GO" (the rival starts driving), then clear the text and show
        // CarControl.
        StartTimer();
        Invoke("StartTimer", 1f);
        Invoke("StartTimer", 2f);
        Invoke("StartTimer", 3f);
        Invoke("StartTimer", 3.2f);
    }

   

	/// <summary>
	/// Prefers a preloaded AppLovin interstitial and falls back to Unity Ads when ready. Either way
	/// it requests the next AppLovin preload. If neither is available, nothing is shown.
	/// </summary>
	public void ShowADNow() {
		if( AppLovin.HasPreloadedInterstitial() )
		{
			AppLovin.ShowInterstitial();
			AppLovin.PreloadInterstitial();
		}
		else if (UnityEngine.Advertisements.Advertisement.IsReady ()) {
			UnityEngine.Advertisements.Advertisement.Show ();
			AppLovin.PreloadInterstitial();
		}
	}




	void Update ()
	{
		if (VFB.verticle.fillAmount == 0 && !AdShowWin) {
			AdShowWin = true;
			AndroidMessage.Create ("Out of Fuel", "Please Refill from Garage");
			LostTxt.text = "\"Out of Fuel. Please Refill from Garage\"";
			Loss ();
		}
		if (Input.GetKey (KeyCode.Escape)) {
			Application.LoadLevel ("Scene3Level");
		}
	}
		

	public void Won ()
	{
		
		if (wonlose == true)
			return;
		wonlose = true;
		CarControl.SetActive (false);
		Destroy (GameObject.Find ("myplayer"));
		Destroy (GameObject.Find ("aiplayer"));
		fuelDamageObject.SetActive (true);
		// Raises LevelComp one step per win: 0 becomes 1, values below 5 become 5, values below 20
		// become 20, and 20 or more is left alone.
		if (PlayerPrefs.GetInt ("LevelComp") < 1)
			PlayerPrefs.SetInt ("LevelComp", 1);
		else if (PlayerPrefs.GetInt ("LevelComp") < 5)
			PlayerPrefs.SetInt ("LevelComp", 5);
		else if (PlayerPrefs.GetInt ("LevelComp") < 20)
			PlayerPrefs.SetInt ("LevelComp", 20);
		
		// starHit is reset to 0 in Awake and read here as the star count, expected to be 0 to 3.
		star = PlayerPrefs.GetInt ("starHit");
		PlayerPrefs.SetInt ("WinTotal", PlayerPrefs.GetInt ("WinTotal") + 1);
		PlayerPrefs.SetInt ("EarnedVDollar", PlayerPrefs.GetInt ("EarnedVDollar") + 500);
	
		// StarLevel must hold at least six characters. Index 4 takes the new star digit when it is
		// '0' or lower than star, and if index 5 is '9' it is set to '0'. Example: "....09" with
		// star 2 becomes "....20". A non-zero index 4 must be a digit, or int.Parse throws.
		if (levelstar [4] == '0' && levelstar [5] == '9') {
			levelstar = levelstar.Remove (4, 1);
			levelstar = levelstar.Insert (4, star.ToString ());
			levelstar = levelstar.Remove (5, 1);
			levelstar = levelstar.Insert (5, "0");
			PlayerPrefs.SetString ("StarLevel", levelstar);
		} else if (levelstar [4] == '0' && levelstar [5] != '9') {
			levelstar = levelstar.Remove (4, 1);
			levelstar = levelstar.Insert (4, star.ToString ());
			PlayerPrefs.SetString ("StarLevel", levelstar);
		} else if (int.Parse (levelstar [4].ToString ()) < star && levelstar [5] != '9') {
			levelstar = levelstar.Remove (4, 1);
			levelstar = levelstar.Insert (4, star.ToString ());
			PlayerPrefs.SetString ("StarLevel", levelstar);
		} else if (int.Parse (levelstar [4].ToString ()) < star && levelstar [5] == '9') {
			levelstar = levelstar.Remove (4, 1);
			levelstar = levelstar.Insert (4, star.ToString ());
			levelstar = levelstar.Remove (5, 1);
			levelstar = levelstar.Insert (5, "0");
			PlayerPrefs.SetString ("StarLevel", levelstar);
		}
		wonUI.SetActive (true);
		Camera.main.transform.position = new Vector3 (1000, 1000, 1000);
		canvasObj.SetActive (false);


		Destroy (arrow);

		ColecVDTxt.text = PlayerPrefs.GetInt ("CollVD").ToString ();
		
		// XP by stars: 3 gives 10, 2 gives 6, 1 gives 3 and 0 gives 1; any other value awards
		// nothing. The star reveals are staggered at 1, 1.5 and 2 seconds.
		if (star == 3) {
			xpGainTxt.text = "10";
			PlayerPrefs.SetInt ("xP", PlayerPrefs.GetInt ("xP") + 10);
			Invoke ("star1", 1);
			Invoke ("star2", 1.5f);
			Invoke ("star3", 2f);
		} else if (star == 2) {
			PlayerPrefs.SetInt ("xP", PlayerPrefs.GetInt ("xP") + 6);
			xpGainTxt.text = "6";
			Invoke ("star1", 1);
			Invoke ("star2", 1.5f);
		} else if (star == 1) {
			PlayerPrefs.SetInt ("xP", PlayerPrefs.GetInt ("xP") + 3);
			xpGainTxt.text = "3";
			Invoke ("star1", 1);
		} else if (star == 0) {
			PlayerPrefs.SetInt ("xP", PlayerPrefs.GetInt ("xP") + 1);
			xpGainTxt.text = "1";
		}
	
		
	}


	
	public void Loss ()
	{

		if (wonlose == true)
			return;
		wonlose = true;
		// Drops any pending countdown ticks, so a loss during the countdown does not re-enable
		// CarControl afterwards.
		CancelInvoke ("StartTimer");

	
		CarControl.SetActive (false);
		fuelDamageObject.SetActive (true);
		Destroy (GameObject.Find ("myplayer"));
		Destroy (GameObject.Find ("aiplayer"));
		PlayerPrefs.SetInt ("EarnedVDollar", PlayerPrefs.GetInt ("EarnedVDollar") + 50);

		// The message is only replaced when a flag is 0. Otherwise LostTxt keeps what was set
		// earlier, such as the fuel text written by Update.
		if (PlayerPrefs.GetInt ("OutOfFuel") == 0) {
			LostTxt.text = "\"Out of Fuel. Please Refill from Garage\"";
		} else if (PlayerPrefs.GetInt ("FullyDamage") == 0) {
			LostTxt.text = "\"Fully Damage. Please Repair from Garage\"";
		}
	
		ColecVDLostTxt.text = PlayerPrefs.GetInt ("CollVD").ToString ();
		lossUI.SetActive (true);
		Camera.main.transform.position = new Vector3 (1000, 1000, 1000);
		canvasObj.SetActive (false);
		Destroy (GameObject.Find ("myplayer"));

		Destroy (arrow);
	}

	public void menu ()
	{
		Application.LoadLevel ("Scene2Main");
	}

	public void Restart ()
	{
		Application.LoadLevel ("Level5");
	}

	public void Garage ()
	{
		// The ad is shown only when noAds is 0; the scene load follows regardless.
		if (PlayerPrefs.GetInt ("noAds") == 0) {
			ShowADNow ();
		}
		Application.LoadLevel ("Scene4CarShop");
	}

	public void next ()
	{
		if (PlayerPrefs.GetInt ("noAds") == 0) {
			ShowADNow ();
		}
		Application.LoadLevel ("Scene3Level");

	}

	/// <summary>
	/// Each star method updates the star line, activates its particle object and plays the clip, so
	/// starparticle needs three entries.
	/// </summary>
	public void star1 ()
	{
		starTxt.text = "★ ☆ ☆";
		starparticle [0].SetActive (true);
		GetComponent<AudioSource>().PlayOneShot (sound);

	}

	public void star2 ()
	{
		starTxt.text = "★ ★ ☆";
		starparticle [1].SetActive (true);
		GetComponent<AudioSource>().PlayOneShot (sound);

	}

	public void star3 ()
	{
		starTxt.text = "★ ★ ★";
		starparticle [2].SetActive (true);
		GetComponent<AudioSource>().PlayOneShot (sound);

	}

	public void HomeBtn ()
	{
		Application.LoadLevel ("Scene2Main");
	}

    public void StartTimer()
    {
        if (timerTime == 3)
        {
            Timer.text = "3";

        }
        else if (timerTime == 2)
        {
            Timer.text = "2";
        }
        else if (timerTime == 1)
        {
            Timer.text = "1";
        }
        else if (timerTime == 0)
        {
            Timer.text = "GO";
            // The rival's random driving starts at GO, while the player's CarControl waits for the
            // following tick.
            playerCarB.GetComponent<EVP.VehicleRandomInput>().enabled = true;

        }

        else
        {
            Timer.text = string.Empty;
            CarControl.SetActive(true);
        }
        timerTime--;
    }

    /// <summary>
    /// Toggles drive on wheels 0 and 1 of the cached player controller.
    /// </summary>
    public void FourByFour(bool newValue)
    {
        vehicleController.wheels[0].drive = newValue;
        vehicleController.wheels[1].drive = newValue;
    }

    /// <summary>
    /// Toggles steering on wheels 2 and 3, so the controller must have at least four wheels.
    /// </summary>
    public void FourByFourSteering(bool newValue)
    {

        vehicleController.wheels[2].steer = newValue;
        vehicleController.wheels[3].steer = newValue;
    }

}
