/*
 * Runs the rate-us screen. Start reads BackLevel as the scene to return to and records this scene
 * in its place, so back reloads whichever screen opened it, such as the main menu. The other
 * buttons load the menu or free-currency scene, open the store page, or show and hide two star
 * panels.
 */
using UnityEngine;

public class Scene8LevelManager : MonoBehaviour {
	private string backLevel;
	public GameObject star1UI;
	public GameObject star2UI;
	void Start()
	{
		backLevel = PlayerPrefs.GetString ("BackLevel");
		PlayerPrefs.SetString ("BackLevel", Application.loadedLevelName);
	}
	//back
	
	public void back(){
		Application.LoadLevel(backLevel);
	}
	//Menu
	public void menu(){
		Application.LoadLevel("Scene2Main");
	}
	//product Suggestion
	public void rateUs(){
		Application.OpenURL ("https://store.example/apps/car-simulator-3d");
	}
	//Get Points
	public void freeVD(){
		Application.LoadLevel("Scene5FreeVD");
	}
	//activate star to rate

	public void Star1(){
		star1UI.SetActive (true);
	}
	public void Star2(){
		star2UI.SetActive (true);
	}

	public void CloseStar1(){
		star1UI.SetActive (false);
	}
	public void CloseStar2(){
		star2UI.SetActive (false);
	}

}
