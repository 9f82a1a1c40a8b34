/*
 * Seeds default player preferences at startup. Each key is written only when missing, so saved
 * progress survives, except GetAds, which is set to 1 on every run.
 */
using UnityEngine;

public class Scene0Init : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
		PlayerPrefs.SetInt("GetAds", 1);
		
		if(PlayerPrefs.HasKey("EarnedVDollar") == false){
			PlayerPrefs.SetInt("EarnedVDollar",100);
		}
		
		if(PlayerPrefs.HasKey("xP") == false){
			PlayerPrefs.SetInt("xP",0);
		}
		
		if(PlayerPrefs.HasKey("StarLevel") == false){
			// StarLevel starts as a 22-character string; Level9 reads and rewrites its characters
			// at positions 8 and 9.
			PlayerPrefs.SetString("StarLevel", "0999999999999999999999");
		}
		
		if(PlayerPrefs.HasKey("SoundON") == false){
			PlayerPrefs.SetInt("SoundON", 1);
		}
		
		// The bound is inclusive, creating twelve keys from CarUnlock0 through CarUnlock11.
		for(int i=0; i<=11; i++){
			if(PlayerPrefs.HasKey("CarUnlock"+i) == false){
				PlayerPrefs.SetInt("CarUnlock"+i, 0);
			}
		}
		
		if(PlayerPrefs.HasKey("rateUs") == false){
			PlayerPrefs.SetInt("rateUs", 0);
		}
		
		if(PlayerPrefs.HasKey("rated") == false){
			PlayerPrefs.SetInt("rated", 2);
		}
		
		if(PlayerPrefs.HasKey("countStar") == false){
			PlayerPrefs.SetInt("countStar", 0);
		}
		
		if(PlayerPrefs.HasKey("WinTotal") == false){
			PlayerPrefs.SetInt("WinTotal", 0);
		}
		
		if(PlayerPrefs.HasKey("LevelComp") == false){
			PlayerPrefs.SetInt("LevelComp", 0);
		}
		
		if(PlayerPrefs.HasKey("CarUnlockAchiv") == false){
			PlayerPrefs.SetInt("CarUnlockAchiv", 0);
		}
		
		if(PlayerPrefs.HasKey("noAds") == false){
			PlayerPrefs.SetInt("noAds", 0);
		}
		
		if(PlayerPrefs.HasKey("UnRepair") == false){
			PlayerPrefs.SetInt("UnRepair", 0);
		}
		
		if(PlayerPrefs.HasKey("UnFuel") == false){
			PlayerPrefs.SetInt("UnFuel", 0);
		}
	}
}
