/*
 * Keeps one background-music player alive across scenes and picks its clip by scene. Awake
 * enforces a single instance. Start adds an AudioSource if there is none and follows the SoundON
 * preference. Each scene load selects sound1 for the menu scenes or sound2 for any other scene,
 * and restarts playback only when that choice changes.
 */
using UnityEngine;

public class BGSound : MonoBehaviour {
	public static BGSound instance = null;    
	public AudioClip sound1;   
	public AudioClip sound2;
	/// <summary>
	/// i holds the clip group last played (0 for sound1, 1 for sound2); j holds the group chosen
	/// for the scene just loaded.
	/// </summary>
	int i=0;
	int j=0;

	void Awake () {
		// A copy that arrives with a reloaded scene destroys itself, so the surviving instance
		// keeps playing without a restart.
		if (instance != null && instance != this) {
			Destroy (this.gameObject);
			return;
		} 
		instance = this;   
		DontDestroyOnLoad(this.transform.gameObject);
	}

	void Start () {
		if (this.GetComponent<AudioSource> () == null) {
			this.gameObject.AddComponent<AudioSource>();
			this.GetComponent<AudioSource> ().clip = sound1;
			this.GetComponent<AudioSource> ().Stop ();
		}
		if (PlayerPrefs.GetInt ("SoundON") == 0) {
			this.GetComponent<AudioSource> ().Stop ();
		} else if (PlayerPrefs.GetInt ("SoundON") != 0) {
			this.GetComponent<AudioSource> ().Play ();
		}
	}

	void OnLevelWasLoaded(int level){
		if (Application.loadedLevelName == "Scene7Setting") {
			if (PlayerPrefs.GetInt ("SoundON") == 0) {
				this.GetComponent<AudioSource> ().Stop ();
			} else if (PlayerPrefs.GetInt ("SoundON") != 0 && !this.GetComponent<AudioSource> ().isPlaying) {
				this.GetComponent<AudioSource> ().Play ();
			}
		}


		if (Application.loadedLevelName == "Scene2Main" || Application.loadedLevelName == "Scene3Level" || Application.loadedLevelName == "Scene4CarShop" || Application.loadedLevelName == "Scene5FreeVD" || Application.loadedLevelName == "Scene6Buy" || Application.loadedLevelName == "Scene7Setting" ) {
			j=0;
			this.GetComponent<AudioSource> ().clip=sound1;
		}

		else {
			j=1;
			this.GetComponent<AudioSource> ().clip=sound2;
		}

		// Moving from Scene2Main to Scene3Level keeps j at 0 and does not restart playback.
		// Loading a scene not in the list sets j to 1 and starts sound2.
		if(i!=j){
			if(PlayerPrefs.GetInt("SoundON")!=0){
				this.GetComponent<AudioSource> ().Play();
			}
			i=j;
		}

		if (PlayerPrefs.GetInt ("SoundON") == 0) {
			this.GetComponent<AudioSource> ().Stop ();
		}
	}

}
