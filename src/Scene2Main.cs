/*
 * Runs the main menu. On start it creates a six-digit promo code once and shows it, sends an
 * analytics event, records this scene as BackLevel and flips the GetAds preference. Buttons play a
 * click and then load a scene, toggle a panel, share or quit, and Escape quits the app.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;
using UnityEngine.UI;


public class Scene2Main : MonoBehaviour {
	private string backLevel;
	public GameObject howToPlay;
	public GameObject DailyReward;
	public AudioClip sound;
	public GameObject LoadingTxt;
	public Text PromoCode;
	// Use this for initialization
	void Start () {
		// The code is generated only on first run. Random.Range with ints excludes the upper
		// bound, so codes run from 100000 to 999998.
		if (!PlayerPrefs.HasKey ("PromoCode")) {
			PlayerPrefs.SetString ("PromoCode", Random.Range (100000, 999999).ToString ());
		}
		PromoCode.text = PlayerPrefs.GetString ("PromoCode");

		//Analytics Start		
		Analytics.CustomEvent("gameOver", new Dictionary<string, object>
		                      {
			{ "potions", 5 },
			{ "coins", 100 },
			{ "activeWeapon", "Weapon_102" }
		});
		
		//Analytics End
		
		if (this.GetComponent<AudioSource> () == null) {
			this.gameObject.AddComponent<AudioSource>();
			this.GetComponent<AudioSource> ().clip = sound;
			this.GetComponent<AudioSource> ().Stop ();
		}
		// The previous scene name is read before it is overwritten with this scene's name.
		backLevel = PlayerPrefs.GetString ("BackLevel");
		PlayerPrefs.SetString ("BackLevel", Application.loadedLevelName);
		
		// GetAds alternates between 0 and 1 on each visit. A missing key reads as 0 and becomes 1.
		if (PlayerPrefs.GetInt ("GetAds") == 1) {
			PlayerPrefs.SetInt ("GetAds", 0);
		} else if (PlayerPrefs.GetInt ("GetAds") == 0) {
			PlayerPrefs.SetInt ("GetAds", 1);
		}
	}
	void Update(){
		//Qutting While Pressing Back Button..
		if(Input.GetKey(KeyCode.Escape)){
			Application.Quit();
		}
	}
	public void exit(){
		this.GetComponent<AudioSource> ().PlayOneShot (sound);
		Application.Quit ();
	}
	public void rateUs(){
		this.GetComponent<AudioSource> ().PlayOneShot (sound);
		Application.LoadLevel ("Scene8RateUs");
	}
	public void MissionMode(){
		this.GetComponent<AudioSource> ().PlayOneShot (sound);
		LoadingTxt.SetActive (true);
		Application.LoadLevel ("Scene3Level");
	}
	public void HowToPlay(){
		this.GetComponent<AudioSource> ().PlayOneShot (sound);
		howToPlay.SetActive (true);
	}
	public void CloseHowToPlay(){
		this.GetComponent<AudioSource> ().PlayOneShot (sound);
		howToPlay.SetActive (false);
	}
	public void share(){
		this.GetComponent<AudioSource> ().PlayOneShot (sound);
		AndroidSocialGate.StartShareIntent ("Best Game", "Play SUV Simulator 4X4 https://store.example/apps/suv-simulator-4x4", string.Empty);
	}
	public void CloseDailyReward(){
		this.GetComponent<AudioSource> ().PlayOneShot (sound);
		DailyReward.SetActive (false);
	}
}
