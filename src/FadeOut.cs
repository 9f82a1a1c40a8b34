/*
 * Fades the attached UI Image to transparent over 2 seconds, then loads Scene2Main once the fade
 * has had time to finish.
 */
using UnityEngine;

public class FadeOut : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	public void fadeOutMethod()
	{
		gameObject.GetComponent<UnityEngine.UI.Image>().CrossFadeAlpha(0f,2f,false);
		Invoke("LoadLevel", 2f);
	}

	void LoadLevel()
	{
		Application.LoadLevel("Scene2Main");
	}
}
