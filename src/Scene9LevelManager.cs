/*
 * Handles the mode selection menu: each mode button plays the click sound, stores a GameMode
 * number from 1 to 4 in PlayerPrefs and loads the car shop, while Escape or back returns to the
 * main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Scene9LevelManager : MonoBehaviour
{

	// Audibus sound enabling
	public AudioClip sound;
	string backLevel;
	public GameObject LoadingTxt;




	// Use this for initialization

	void Start()
	{


		// An AudioSource placed in the editor keeps its own clip; the handlers pass sound to
		// PlayOneShot directly, so they work either way.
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
			// GetKey is true on every frame the key is held, so back may run more than once before
			// the scene changes.
			back();
		}


	}



	public void back()
	{
		GetComponent<AudioSource>().PlayOneShot(sound);

		Application.LoadLevel("Scene2Main");


	}

	public void FreeMode()
	{
		GetComponent<AudioSource>().PlayOneShot(sound);

		PlayerPrefs.SetInt("GameMode", 1);
		Application.LoadLevel("Scene4CarShop");


	}

	public void CopMode()
	{
		GetComponent<AudioSource>().PlayOneShot(sound);
		PlayerPrefs.SetInt("GameMode", 2);
		Application.LoadLevel("Scene4CarShop");
	}

	public void TrafficMode()
	{
		GetComponent<AudioSource>().PlayOneShot(sound);
		PlayerPrefs.SetInt("GameMode", 3);
		Application.LoadLevel("Scene4CarShop");
	}

	public void CheckPointMode()
	{
		GetComponent<AudioSource>().PlayOneShot(sound);
		PlayerPrefs.SetInt("GameMode", 4);
		Application.LoadLevel("Scene4CarShop");
	}

}
