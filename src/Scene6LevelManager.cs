/*
 * Handles the buy screen. The back, menu and free-currency buttons play a click, show the loading
 * text and load a scene. The purchase buttons forward to the GoogleBilling instance, which starts
 * the store purchase and credits it when the result arrives. Escape acts as back.
 */
using UnityEngine;

public class Scene6LevelManager : MonoBehaviour {
	public AudioClip sound;
	/// <summary>
	/// Must be assigned in the inspector, since every purchase button calls through it.
	/// </summary>
	public GoogleBilling googleBilling;
	private string backLevel;
	public GameObject LoadingTxt;

	void Start()
	{
		
		if (this.GetComponent<AudioSource> () == null) {
			this.gameObject.AddComponent<AudioSource>();
			this.GetComponent<AudioSource> ().clip = sound;
			this.GetComponent<AudioSource> ().Stop ();
		}
	}

	void Update()
	{
		if(Input.GetKey(KeyCode.Escape))
		{
			back ();
		}
	}

	public void back(){
		this.GetComponent<AudioSource> ().PlayOneShot (sound);
		LoadingTxt.SetActive (true);
		Application.LoadLevel("Scene3Level");
	}

	//Menu
	public void menu(){
		this.GetComponent<AudioSource> ().PlayOneShot (sound);
		LoadingTxt.SetActive (true);
		Application.LoadLevel("Scene2Main");
	}
	public void freeVD(){
		this.GetComponent<AudioSource> ().PlayOneShot (sound);
		LoadingTxt.SetActive (true);
		Application.LoadLevel("Scene5FreeVD");
	}

	public void BuyOffer(){
		googleBilling.BuyOffer ();
	}
	
	public void Dollar_2(){
		googleBilling.Dollar_2 ();
	}
	
	
	public void Dollar_3(){
		googleBilling.Dollar_3 ();
	}
	
	
	public void Dollar_4(){
		googleBilling.Dollar_4 ();
	}
	
	
	public void Dollar_5(){
		googleBilling.Dollar_5 ();
	}
}
