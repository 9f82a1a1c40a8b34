/*
 * Adds one to the "rateUs" pref each time this object starts; a missing key counts up from 0.
 */
using UnityEngine;

public class WonCount : MonoBehaviour {

	void Start () {
	
		PlayerPrefs.SetInt ("rateUs", PlayerPrefs.GetInt ("rateUs") + 1);

	}


}
