/*
 * Spinning pickup: when part of the player hierarchy enters, it adds one to the saved starHit
 * count, destroys itself, plays effects and refreshes the star text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Star : MonoBehaviour
{
	public GameObject particleManager;
	public GameObject soundManager;
	public Text StarCount;
	public GameObject starTxt;

	int xP;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		transform.Rotate(0, 0, 100 * Time.deltaTime);

	}

	void OnTriggerEnter(Collider other)
	{

		if (other.gameObject.transform.root.name == "myplayer")
		{

			PlayerPrefs.SetInt("starHit", PlayerPrefs.GetInt("starHit") + 1);

			// Destroy takes effect at the end of the frame, so the effect calls and the text
			// refresh below still run.
			Destroy(gameObject);
			particleManager.GetComponent<ParticleSystem>().Play();
			soundManager.GetComponent<AudioSource>().Play();

			// Animation for the star icon i the top left.
			iTween.PunchScale(starTxt, iTween.Hash("amount", new Vector3(2f, 2f, 0f), "time", 2f, "delay", 0f));

		}

		// Runs for any entering collider; a count of 2 shows two filled stars and one empty.
		var starS = PlayerPrefs.GetInt("starHit");

		if (starS == 0)
		{
			StarCount.text = "☆ ☆ ☆";
		}
		else if (starS == 1)
		{
			StarCount.text = "★ ☆ ☆";
		}
		else if (starS == 2)
		{
			StarCount.text = "★ ★ ☆";
		}
		else if (starS == 3)
		{
			StarCount.text = "★ ★ ★";
		}

	}
}
