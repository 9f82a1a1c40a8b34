/*
 * Plays a click, opens the Google Play leaderboard and submits the stored xP score to it.
 * Submission waits until the leaderboards have loaded. The handler is added on each call and
 * removes itself on the first result, so each press handles one load.
 */
using UnityEngine;

public class LBGoogle : MonoBehaviour {
	private int xp;
	public AudioClip sound;

	//Set this to the Identifier for your leaderboard as created in the Google Play Developer console. If you don't have one (yet), just create one with a dummy value. You can change it later on.
	private string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";
	
	void Start() {

		if (this.GetComponent<AudioSource> () == null) {
			this.gameObject.AddComponent<AudioSource> ();
			this.GetComponent<AudioSource> ().clip = sound;
			this.GetComponent<AudioSource> ().Stop ();
		}
	}

	public void SubmitScoreToGoogleLB() {
		this.GetComponent<AudioSource> ().PlayOneShot (sound);

		//Check if user is Connected
		if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED) {
			GooglePlayConnection.Instance.connect ();
		}
		GooglePlayManager.ActionLeaderboardsLoaded += OnLeaderBoardsLoaded;
		GooglePlayManager.Instance.LoadLeaderBoards ();
	}
	
	private void OnLeaderBoardsLoaded(GooglePlayResult result) {
		GooglePlayManager.ActionLeaderboardsLoaded -= OnLeaderBoardsLoaded;
		
		if(result.isSuccess) {
			GPLeaderBoard leaderBoard = GooglePlayManager.Instance.GetLeaderBoard(LEADERBOARD_ID);
			// If no leaderboard matches the id, nothing is shown or submitted.
			if(leaderBoard == null) {
				} else {
				GooglePlayManager.Instance.ShowLeaderBoardById(LEADERBOARD_ID);
				xp=PlayerPrefs.GetInt("xP");
				GooglePlayManager.Instance.SubmitScoreById(LEADERBOARD_ID, xp);
			}
			
		} else {
			AndroidMessage.Create("Leader-Boards Loaded error: ", result.message);
		}
		
	}
}
