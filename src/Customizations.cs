/*
 * Saves its object's name as the carChoice preference when chkSelectingCar runs on an active
 * object; Level9 matches that name against its car list.
 */
using UnityEngine;

public class Customizations : MonoBehaviour {
	public GameObject body;
	
	public Color color;
	public bool ColorFlag = false;
	
	public string currentCar = "";
	public bool selecting;
	
	// Use this for initialization
	void Start () {
		
	}
	
	public void chkSelectingCar(){
		if(this.gameObject.activeSelf){
			currentCar = this.gameObject.name;
			PlayerPrefs.SetString("carChoice", currentCar);
		}
	}
}
