/*
 * Fuel refill panel: the bar shows a 0..1 fuel level stored in PlayerPrefs under a key whose name
 * is itself saved under FuelPP. RefillUI prices the missing fuel and opens the popup; a refill
 * then spends V$ or, after a rewarded ad reported by GetCoinsButton, costs nothing, and either
 * path fills and saves the bar and refreshes the HUD.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class FuelDamage : MonoBehaviour {

	public CashManager cashManager;
	public GameObject InsufficientVD;
	public GameObject RefillPopUp;
	public GameObject RepairPopUp;
	public Text FuelAmount;
	public Image fuelBar;
	float amount;
	float amount2;
	int carNo;
	string FuelPPFloat;
	// Use this for initialization
	void Start () {
		FuelPPFloat = PlayerPrefs.GetString("FuelPP");
		fuelBar.fillAmount = PlayerPrefs.GetFloat(FuelPPFloat);
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void RefillUI()
	{
		// An empty tank costs 250 V$, scaled by what is missing: a bar at 0.4 costs (1 - 0.4) *
		// 250 = 150.
		amount = (1-fuelBar.fillAmount) * 250;
		FuelAmount.text = ((int) amount).ToString()+" V$:";
		RefillPopUp.SetActive(true);
	}

	public void RefillUIClose()
	{
		RefillPopUp.SetActive(false);
	}

	public void RepairUIClose()
	{
		RepairPopUp.SetActive(false);
	}

	public void RefillUsingVD()
	{
		carNo = PlayerPrefs.GetInt("CarInUse");
		// Compares against the amount set by the last RefillUI call; the field starts at 0.
		if (PlayerPrefs.GetInt("EarnedVDollar")>=amount)
		{
			// The cost is truncated to a whole number before it is taken from the balance.
			PlayerPrefs.SetInt("EarnedVDollar",PlayerPrefs.GetInt("EarnedVDollar")-(int)amount);
			fuelBar.fillAmount = 1;
			PlayerPrefs.SetFloat(FuelPPFloat,fuelBar.fillAmount);
			cashManager.VDUpdate();
			RefillPopUp.SetActive(false);
		}
		else
		{
			InsufficientVD.SetActive(true);
		}
	}

	public void InsufficientVDClose()
	{
		InsufficientVD.SetActive(false);
	}

	public void RefillUsingADs()
	{
		fuelBar.fillAmount = 1;
		PlayerPrefs.SetFloat(FuelPPFloat,fuelBar.fillAmount);
		cashManager.VDUpdate();
		RefillPopUp.SetActive(false);
	}

	public void BuyVD()
	{
		Application.LoadLevel("Scene6Buy");
	}
	
	public void FreeVD()
	{
		Application.LoadLevel("Scene5FreeVD");
	}
}
