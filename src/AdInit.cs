/*
 * Starts the ad SDK and preloads an interstitial only when the noAds preference is not 1, then
 * always initialises the audience component found on the scene object named OneAudience.
 */
using UnityEngine;

public class AdInit : MonoBehaviour {
	private int chkAdShow;

	void Start () {
		chkAdShow=PlayerPrefs.GetInt("noAds");
		if (chkAdShow != 1) {
			AppLovin.InitializeSdk();
			AppLovin.PreloadInterstitial();
		}
		OneAudienceUnity instance = GameObject.Find("OneAudience").GetComponent<OneAudienceUnity>();
		instance.init ("YOUR_ONEAUDIENCE_APP_KEY");
	}	
}
