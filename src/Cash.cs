/*
 * Pickup that spins in place; when the player's car touches it, it adds 50 to the saved V$ balance
 * and the session pickup count, plays its effects, refreshes the HUD through CashManager, then
 * hides itself for 60 seconds.
 */
using UnityEngine;

public class Cash : MonoBehaviour {

	public GameObject cashManager;
	CashManager vDollarUpdate;
	public GameObject particleManager;
	public GameObject soundManager;

	MeshRenderer cashRenderer;
	BoxCollider cashColloder;

	void Start () {
		// Every Cash object sets the pickup count back to 0 when it starts.
		PlayerPrefs.SetInt("CollVD", 0);
		vDollarUpdate = cashManager.GetComponent<CashManager>();
		cashRenderer = gameObject.GetComponent<MeshRenderer>();
		cashColloder= gameObject.GetComponent<BoxCollider>();
	}

	void Update () {
		transform.Rotate(0, 0, 100*Time.deltaTime);
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.transform.root.name == "myplayer")
		{
			PlayerPrefs.SetInt("EarnedVDollar", PlayerPrefs.GetInt("EarnedVDollar")+50);
			particleManager.GetComponent<ParticleSystem>().Play();
			soundManager.GetComponent<AudioSource>().Play();
			vDollarUpdate.VDUpdate();
			PlayerPrefs.SetInt("CollVD", PlayerPrefs.GetInt("CollVD")+50);
		}
		// These run for any entering collider, so the pickup hides and rearms even when the
		// toucher is not the player.
		cashRenderer.enabled = false;
		cashColloder.enabled = false;
		Invoke("cashSpawn",60);
	}

	public void cashSpawn()
	{
		cashRenderer.enabled = true;
		cashColloder.enabled = true;
	}
}
