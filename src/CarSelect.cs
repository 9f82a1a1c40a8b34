/*
 * Runs the car picker. Only one entry of CARMeshObjs is shown at a time, CARIndex selects it, and
 * the choice is saved as CarInUse. Each change rebinds the color picker to the car body, reruns
 * that car's customization check and reloads the fuel and damage bars from per-car preferences.
 * Both indices are static, so other scripts can read them, and Start resets them to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarSelect : MonoBehaviour {
	public GameObject[] CARMeshObjs;
	public static int TagIndex;
	public static int CARIndex = 0;
	private Customizations customizations;
	public Image fuelBar;
	public Image DamageBar;
	public ColorPicker carForColor;
	private int buy;
	public string[] carName;
	public Text CarText;

	void Start () {
		CARIndex = 0;
		TagIndex = 0;
		carForColor.car = GameObject.Find ("CarRotate").transform.Find ("Car_1/CarBody").GetComponent<MeshRenderer> ();
		customizations = CARMeshObjs[CARIndex].GetComponent<Customizations>();
		customizations.chkSelectingCar ();
		// On first run only, fills FuelPP0 through FuelPP11 with 100, so twelve car slots start
		// full. The loop below does the same for the DamagePP keys.
		for (int i=0; i<=11; i++) {
			if(!PlayerPrefs.HasKey("FuelPP"+i.ToString())){
				PlayerPrefs.SetFloat("FuelPP"+i.ToString(),100);
			}
		}
		fuelBar.fillAmount = PlayerPrefs.GetFloat ("FuelPP"+CARIndex.ToString());

		for (int i=0; i<=11; i++) {
			if(!PlayerPrefs.HasKey("DamagePP"+i.ToString())){
				PlayerPrefs.SetFloat("DamagePP"+i.ToString(),100);
			}
		}
		DamageBar.fillAmount = PlayerPrefs.GetFloat ("DamagePP"+CARIndex.ToString());
		PlayerPrefs.SetInt ("CarInUse",CARIndex);
		CarText.text = carName [CARIndex];
	}
	
	public void showNextBIKE()
	{
		CARIndex++;
		// Wraps past the last car to the first. With 4 cars, index 3 becomes 4 and is reset to 0.
		if (CARIndex > CARMeshObjs.Length - 1)
		{
			CARIndex = 0;
		}
		PlayerPrefs.SetInt ("CarInUse",CARIndex);
		// Every car is hidden before the selected one is shown, so exactly one stays active.
		for (int i = 0; i<= CARMeshObjs.Length - 1; i++)
		{
			CARMeshObjs[i].SetActive(false);
		}
		//Car Color Change
		carForColor.car = CARMeshObjs [CARIndex].transform.Find ("CarBody").GetComponent<MeshRenderer> ();

		CARMeshObjs[CARIndex].SetActive (true);
		customizations = CARMeshObjs[CARIndex].GetComponent<Customizations>();
		customizations.chkSelectingCar ();
		
		fuelBar.fillAmount = PlayerPrefs.GetFloat ("FuelPP"+CARIndex.ToString());
		DamageBar.fillAmount = PlayerPrefs.GetFloat ("DamagePP"+CARIndex.ToString());
		CarText.text = carName [CARIndex];
	}
	public void showPreviousBIKE()
	{
		CARIndex--;
		// Wraps below zero to the last car. With 4 cars, index 0 becomes -1 and then 3.
		if (CARIndex < 0)
		{
			CARIndex = CARMeshObjs.Length - 1;
		}
		PlayerPrefs.SetInt ("CarInUse",CARIndex);
		for (int i = 0; i <= CARMeshObjs.Length - 1; i++)
		{
			CARMeshObjs[i].SetActive(false);
		}
		//Car Color Change
		carForColor.car = CARMeshObjs [CARIndex].transform.Find ("CarBody").GetComponent<MeshRenderer> ();

		CARMeshObjs[CARIndex].SetActive (true);
		customizations = CARMeshObjs[CARIndex].GetComponent<Customizations>();
		customizations.chkSelectingCar ();
		fuelBar.fillAmount = PlayerPrefs.GetFloat ("FuelPP"+CARIndex.ToString());
		DamageBar.fillAmount = PlayerPrefs.GetFloat ("DamagePP"+CARIndex.ToString());
		CarText.text = carName [CARIndex];
	}
}
