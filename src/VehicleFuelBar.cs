/*
 * Shows the fuel level as an Image fill amount that is persisted in PlayerPrefs. Callers drain it
 * each frame through VerticleFuelBar or HoldFuelbar, unless the UnFuel pref equals 1. Update sets
 * OutOfFuel to 0 once the bar is empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleFuelBar : MonoBehaviour {

	public Image verticle ;
	public EVP.RigidbodyPause pauseGame ;
	public GameObject cashManager ;
	private CashManager vDollarUpdate ;


	public GameObject lossUi ;
	public bool isHeli ;

	private string FuelPPFloat ;

	void Start () {

		verticle = GetComponent <Image> () ;

		// The pref key for the fuel level is itself read from the "FuelPP" string pref.
		FuelPPFloat = PlayerPrefs.GetString ("FuelPP");

		if (!PlayerPrefs.HasKey (FuelPPFloat)) {

			// fillAmount is clamped to 0–1, so this 100 shows as a full bar of 1.
			PlayerPrefs.SetFloat (FuelPPFloat, 100f) ;

		}

		verticle.fillAmount = PlayerPrefs.GetFloat (FuelPPFloat);


		// Needs a scene object named "myplayer", and cashManager must be assigned in the
		// inspector.
		pauseGame = GameObject.Find ("myplayer").GetComponent <EVP.RigidbodyPause> () ;
		vDollarUpdate = cashManager.GetComponent <CashManager> () ;

		// Both flags start at 1 in every session, and Update sets OutOfFuel to 0.
		PlayerPrefs.SetInt ("OutOfFuel", 1) ;

		PlayerPrefs.SetInt ("FullyDamage", 1) ;


	}

	void Update () {


		// Uses a small threshold instead of zero, so a near-empty bar also counts as out of fuel.
		if (verticle.fillAmount <= 0.001) {

			PlayerPrefs.SetInt ("OutOfFuel", 0) ;
		}

		

	}

	public void VerticleFuelBar () {

		

		 if (PlayerPrefs.GetInt ("UnFuel") != 1 ) {

			// If called once per frame, this empties a full bar in 180 seconds, and every frame
			// writes the new level back to prefs.
			verticle.fillAmount -= Time.deltaTime / 180.0f ;

			PlayerPrefs.SetFloat (FuelPPFloat, verticle.fillAmount) ;


		} 


		
	}

	public void HoldFuelbar () {



		if (PlayerPrefs.GetInt ("UnFuel") != 1 ) {

			
			// A slower drain that empties a full bar in 420 seconds of per-frame calls.
			verticle.fillAmount -= Time.deltaTime / 420.0f ;

			PlayerPrefs.SetFloat (FuelPPFloat, verticle.fillAmount) ;



		} 
			




	}

}
