/*
 * Runs the free-currency screen. The player shares an image to Instagram or opens a social page,
 * and after a delay ProcessCredit adds 500 to EarnedVDollar, shows a message and refreshes the
 * cash display. ClearDialog later empties the message through Invoke, and Escape returns to the
 * car shop.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scene5FreeVD : MonoBehaviour {
	private string backLevel;
	public AudioClip sound;
	public Texture2D imageForPosting;
	public Text dialog;
	public CashManager cashManager;
	public GameObject LoadingTxt;

	void Start()
	{
		if (this.GetComponent<AudioSource> () == null) {
			this.gameObject.AddComponent<AudioSource> ();
			this.GetComponent<AudioSource> ().clip = sound;
			this.GetComponent<AudioSource> ().Stop ();
		}
		AndroidInstagramManager.OnPostingCompleteAction += OnPostingCompleteAction;
	}

	void OnDestroy()
	{
		AndroidInstagramManager.OnPostingCompleteAction -= OnPostingCompleteAction;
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
		Application.LoadLevel ("Scene4CarShop");
	}

	//Menu
	public void menu(){
		this.GetComponent<AudioSource> ().PlayOneShot (sound);
		LoadingTxt.SetActive (true);
		Application.LoadLevel ("Scene2Main");
	}
	public void instagram(){
		this.GetComponent<AudioSource> ().PlayOneShot (sound);
		AndroidInstagramManager.instance.Share (imageForPosting, "Try Best Game Of App Store");
		
	}
	private void OnPostingCompleteAction(InstagramPostResult result){
		// A successful post is credited after 10 seconds. A failed one shows a hint for 4 seconds
		// and credits nothing.
		if (result == InstagramPostResult.Success) {
			// Invoke runs on this object, so leaving the scene before the delay ends means the
			// pending credit never runs. The same applies to the social buttons.
			Invoke("ProcessCredit",10);
		}
		else{
			dialog.text="Posting Failed, You Might Not Have Instagram App Installed";
			Invoke("ClearDialog",4);	
		}
	}
	void ProcessCredit(){
		PlayerPrefs.SetInt("EarnedVDollar",PlayerPrefs.GetInt ("EarnedVDollar")+500);
		dialog.text="Congratulations 500V$ accredited";
		Invoke("ClearDialog",15);
		cashManager.VDUpdate ();
	}
	void ClearDialog(){
		dialog.text = string.Empty;
	}

	public void TwitterFollow(){
		this.GetComponent<AudioSource> ().PlayOneShot (sound);
		// Each social button credits only once. Its flag key is written on the first press, and
		// later presses only show a message.
		if (!PlayerPrefs.HasKey ("twitterpressed")) {
			Application.OpenURL("https://social.example/studio/twitter");
			PlayerPrefs.SetInt ("twitterpressed",1);
			Invoke("ProcessCredit",10);
		} 
		else {
			dialog.text="You Have Already Followed Us";
		}
	}
	public void GPlus(){
		this.GetComponent<AudioSource> ().PlayOneShot (sound);
		if (!PlayerPrefs.HasKey ("GPluspressed")) {
			Application.OpenURL("https://social.example/studio/gplus");
			PlayerPrefs.SetInt ("GPluspressed",1);
			Invoke("ProcessCredit",10);
		} 
		else {
			dialog.text="You Have Already Followed Us";
		}

	}
	public void FBLike(){
		this.GetComponent<AudioSource> ().PlayOneShot (sound);
		if (!PlayerPrefs.HasKey ("fbpressed")) {
			Application.OpenURL("https://social.example/studio/facebook");
			PlayerPrefs.SetInt ("fbpressed",1);
			Invoke("ProcessCredit",10);
		} 
		else {
			dialog.text="You Have Already Liked Us";
		}
	}
}
