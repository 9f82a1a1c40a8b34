using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Settings screen: sound toggle, steering mode, credits panel and privacy page.
/// </summary>
public class Scene7LevelManager : MonoBehaviour
{

	// Audibus sound enabling
	public AudioClip sound;
	string backLevel;

	public Sprite[] SoundOnOff;
	public Image soundBtn;
	public GameObject CreditsUi;
	public GameObject LoadingTxt;


	// Use this for initialization

	void Start()
	{
		// SoundON 1 and 0 each pick a sprite. Any other stored value leaves the sprite set in the
		// scene.
		if (PlayerPrefs.GetInt("SoundON") == 1)
		{
			soundBtn.sprite = SoundOnOff[0];
		}
		else if (PlayerPrefs.GetInt("SoundON") == 0)
		{
			soundBtn.sprite = SoundOnOff[1];
		}

		// Every handler below calls GetComponent<AudioSource>(), so one must exist before the
		// first click.
		if (GetComponent<AudioSource>() == null)           // used so the 1st audio won't cut off
		{
			gameObject.AddComponent<AudioSource>();
			GetComponent<AudioSource>().clip = sound;
			GetComponent<AudioSource>().Stop();
			
		}

	}

	void Update()
	{
		// Used for android back button
		if (Input.GetKey(KeyCode.Escape))
		{
			back();
		}


	}



	public void back()
	{
		GetComponent<AudioSource>().PlayOneShot(sound);

		Application.LoadLevel("Scene4CarShop");


	}

	public void menu()
	{
		GetComponent<AudioSource>().PlayOneShot(sound);
		LoadingTxt.SetActive(true);
		Application.LoadLevel("Scene2Main");
	}

	public void tilt()
	{
		GetComponent<AudioSource>().PlayOneShot(sound);
		// These three methods only write "control" as "tilt", "steer" or "slider". The choice is
		// read elsewhere.
		PlayerPrefs.SetString("control", "tilt");
	}

	public void steer()
	{
		GetComponent<AudioSource>().PlayOneShot(sound);
		PlayerPrefs.SetString("control", "steer");
	}

	public void slider()
	{
		GetComponent<AudioSource>().PlayOneShot(sound);
		PlayerPrefs.SetString("control", "slider");
	}


	// Command used to set the background music off and on.
	public void bgSoundOnOff()
	{

		// Flips SoundON between 1 and 0. Any other value is left unchanged, but the scene still
		// reloads.
		if (PlayerPrefs.GetInt("SoundON") == 1)
		{
			PlayerPrefs.SetInt("SoundON", 0);
			soundBtn.sprite = SoundOnOff[0];

		}
		else if (PlayerPrefs.GetInt("SoundON") == 0)
		{
			PlayerPrefs.SetInt("SoundON", 1);
			soundBtn.sprite = SoundOnOff[1];
		}
		Application.LoadLevel("Scene7Setting");             //This code will not work unless we restart the scene.
	}


	// Credits
	public void CreditsUiOn()
	{
		CreditsUi.SetActive(true);
	}


	public void CreditsUiOf()
	{
		CreditsUi.SetActive(false);
	}


	public void PP()
	{
		Application.OpenURL("http://www.oneaudience.com/privacy/?package_name=com.Selrovia.SuvSimulator4X4");

	}



}
