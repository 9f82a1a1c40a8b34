/*
 * Shows a Google+ +1 button through the Android plugin: when the saved GP flag is 2 it builds a
 * new button at the lower centre, advances the flag to 3 and thanks the user on click; otherwise
 * it shows the proxy button with id 1.
 */
using UnityEngine;

public class GPlusButton : MonoBehaviour 
{
	bool clickEventFormed = false;
	private string PlusUrl = "https://play.google.com/store/apps/details?id=com.Selrovia.CarSimulator3D&hl=en";
	public AudioClip sound;
	

	void Start() 
	{
		if(PlayerPrefs.GetInt ("GP") == 2)
		{

			Debug.Log("GP"+ PlayerPrefs.GetInt("GP").ToString());
			PlayerPrefs.SetInt ("GP",3);
			AN_PlusButton btn =  new AN_PlusButton (PlusUrl, AN_PlusBtnSize.SIZE_STANDARD, AN_PlusBtnAnnotation.ANNOTATION_BUBBLE);
			btn.SetGravity(TextAnchor.LowerCenter);
			btn.Show();
			btn.ButtonClicked += ButtonClicked;
		}
		else{
			AN_PlusButtonProxy.show(1);
		}
	

	}


	//--------------------------------------
	//  EVENTS
	//--------------------------------------

	private void ButtonClicked() {
		AndroidMessage.Create("Google Plus", "Thank You For +1");
	}
}
