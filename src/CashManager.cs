/*
 * Shows the saved V$ balance and XP on two UI texts, reading both from PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class CashManager : MonoBehaviour {

	int startingVDollar;
	int xP;
	int vDollarTotal;
	public Text VDText;
	public Text XPText;


	void Awake () {

	}
	
	// Use this for initialization
	void Start () {
		startingVDollar = PlayerPrefs.GetInt("EarnedVDollar");
		// VDUpdate also loads xP, so it must run before XPUpdate for the XP text to show the saved
		// value.
		VDUpdate();
		XPUpdate();
		xP=PlayerPrefs.GetInt("xP");
	}
	
	public void VDUpdate()
	{
		float VD;
		VD=PlayerPrefs.GetInt("EarnedVDollar");
		xP=PlayerPrefs.GetInt("xP");
		if(VD>=1000000)
		{
			// At a million or more the balance is shown in millions, e.g. 2500000 becomes "V$:
			// 2.50M".
			VDText.text = "V$: "+(VD/1000000).ToString("F2")+"M";
		}
		else
		{
			VDText.text = "V$: "+VD.ToString();
		}
	}

	public void XPUpdate()
	{
		XPText.text = "XP: "+xP.ToString();
	}
}
