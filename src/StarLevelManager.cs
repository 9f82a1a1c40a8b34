/*
 * Drives the level selection screen. Start reads the StarLevel string, one character per level
 * button, to show locks and stars and to total the stars. OnClicked records the pressed button,
 * and BtnClick or BtnClick2 play a click and a tenth of a second later open that level. Awake
 * counts visits for a rating prompt that Start may raise, and the two dialog callbacks store the
 * answer under rated.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class StarLevelManager : MonoBehaviour
{
	// Audibus sound enabling
	public AudioClip sound;
	public Text[] starLevel;
	public GameObject[] Lock;
	public GameObject[] LevelNo;
	public GameObject MissionUI;
	public Image MissionUISprite;
	public GameObject LoadingTxt;


	public GameObject playBtn;
	public Text StarCountAmount;

	string backLevel;
	string levelStar;
	string btnName;
	int countStar;

	string rateText = "How about a rating on the Store, then?";
	string rateUrl = "https://play.google.com/store/apps/details?id=com.Selrovia.SuvSimulator4X4";


	void Awake()
	{
		// Counts every load of this scene; Start shows the rating prompt on each fifth count.
		PlayerPrefs.SetInt("rateUs", PlayerPrefs.GetInt("rateUs") + 1);

		if (GetComponent<AudioSource>() == null)           // used so the 1st audio won't cut off
		{
			gameObject.AddComponent<AudioSource>();
			GetComponent<AudioSource>().clip = sound;
			GetComponent<AudioSource>().Stop();
			
		}

	}




	// Use this for initialization
	void Start()
	{
		// Each character stands for one button in order and must exist for every entry in
		// starLevel, or indexing throws; '9' marks a locked level and '0' to '3' its stars.
		levelStar = PlayerPrefs.GetString("StarLevel");

		int counter = 0;
		foreach (Text starText in starLevel)
		{
			if (levelStar[counter] == '9')
			{
				Lock[counter].SetActive(true);
				LevelNo[counter].SetActive(false);
				starText.text = "";
			}



			// A locked '9' matches none of these branches, so it adds no stars; for example "3109"
			// adds 3, 1 and 0 and shows 4/63.
			if (levelStar[counter] == '0')
			{
				countStar = countStar + 0;
				starText.text = "☆  ☆  ☆";
			}

			else if (levelStar[counter] == '1')
			{
				countStar = countStar + 1;
				starText.text = "★  ☆  ☆";
			}
			else if (levelStar[counter] == '2')
			{
				countStar = countStar + 2;
				starText.text = "★  ★  ☆";
			}
			else if (levelStar[counter] == '3')
			{
				countStar = countStar + 3;
				starText.text = "★  ★  ★";
			}
			counter++;

		}

		PlayerPrefs.SetInt("countStar", countStar);

		StarCountAmount.text = countStar.ToString() + "/63";


		// Shows on visits 5, 10, 15 and so on, only while rated holds 2, the value stored for a
		// remind-later answer.
		if (PlayerPrefs.GetInt("rateUs") % 5 == 0 && PlayerPrefs.GetInt("rated") == 2)
		{
			AndroidDialog dialog = AndroidDialog.Create("SUV Simulator 4X4", "Enjoying This Game?", "Yes!", "Not Really");
			dialog.ActionComplete += OnDialogClose;
		}

	}

	public void OnClicked(Button button)
	{
		// The name must be the level index as digits, since LaunchProjectile and play parse or
		// compare it, and it must be set before their delayed calls run.
		btnName = button.name;

	}


	void Update()
	{
		// Used for android back button
		if (Input.GetKey(KeyCode.Escape))
		{
			back();
		}
	}


	// CHeck level lock
	public void BtnClick()
	{
		// Plays the sound when command is obeyed.
		GetComponent<AudioSource>().PlayOneShot(sound);
		
		// Invoke finds the method by its name, so renaming LaunchProjectile breaks this call.
		Invoke("LaunchProjectile", 0.1f);

	}

	// This function is set just to enable a delay so that the spirit can sound with the button switch.
	void LaunchProjectile()
	{
		int index = int.Parse(btnName);

		if (levelStar[index] != '9')
		{
			int indexValue = int.Parse(btnName);

			// Indexes start at 0 while level numbers start at 1: button "4" stores LevelNo 5 and
			// "Level5".
			indexValue = indexValue + 1;

			PlayerPrefs.SetInt("LevelNo",indexValue);


			PlayerPrefs.SetString("LevelSeleced", "Level" + indexValue.ToString());

			LoadingTxt.SetActive(true);
			Application.LoadLevel("Scene4CarShop");
		}

	}

	// Command used to back out to main menu
	public void back()
	{
		Application.LoadLevel("Scene2Main");


	}

	public void BtnClick2()
	{

		GetComponent<AudioSource>().PlayOneShot(sound);

		Invoke("play", 0.1f);

	}

	// Used to play level
	public void play()
	{
		// Plays the sound when command is obeyed.
		GetComponent<AudioSource>().PlayOneShot(sound);

		LoadingTxt.SetActive(true);
		// Buttons 0 and 20 load their level directly with a fixed car; any other button goes
		// through the car shop.
		if (btnName == "0")
		{
			PlayerPrefs.SetString("carChoice", "Car_1");
			Application.LoadLevel("Level1");
		}
		else if (btnName == "20")
		{
			PlayerPrefs.SetString("carChoice", "Car_7");
			Application.LoadLevel("Level21");
		}
		else  // to Car Shop
			Application.LoadLevel("Scene4CarShop");


	}

	public void closeDetail()
	{
		// Plays the sound when command is obeyed.
		GetComponent<AudioSource>().PlayOneShot(sound);
		MissionUI.SetActive(false);
	}

	//------------------
	//-Rate Us----------
	//------------------

	void onRatePopUpClose(AndroidDialogResult result)
	{
		switch (result)
		{
			case AndroidDialogResult.RATED:
				PlayerPrefs.SetInt("rated", 1);
				break;
			case AndroidDialogResult.REMIND:
				PlayerPrefs.SetInt("rated", 2);
				break;
			case AndroidDialogResult.DECLINED:
				PlayerPrefs.SetInt("rated", 3);
				break;
		}


	}

	/// <summary>
	/// Yes opens the rating pop-up, whose answer is stored by onRatePopUpClose; No stores 3 at
	/// once.
	/// </summary>
	void OnDialogClose(AndroidDialogResult result)
	{
		switch (result)
		{
			case AndroidDialogResult.YES:
				AndroidRateUsPopUp rateUs = AndroidRateUsPopUp.Create("Rate Us", this.rateText, this.rateUrl, "Ok, sure", "Later", "No, thanks");
				rateUs.ActionComplete += onRatePopUpClose;
				break;
			case AndroidDialogResult.NO:
				PlayerPrefs.SetInt("rated", 3);
				break;
		}
	}
}
