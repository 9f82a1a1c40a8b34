/*
 * After 1 second caches the player car; when it enters this trigger, the car is parented here,
 * snapped to this position, stopped and made kinematic so it rides along with this object.
 */
using UnityEngine;

public class HeliTrigger : MonoBehaviour {

	public GameObject myplayerGO;
	// Use this for initialization
	void Start () {
		Invoke("myplayerMethod",1f);
	}

	void myplayerMethod()
	{
		myplayerGO = GameObject.Find("myplayer");
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.name == "myplayer")
		{
			myplayerGO.transform.parent = gameObject.transform;
			myplayerGO.transform.position = gameObject.transform.position;
			myplayerGO.GetComponent<Rigidbody>().velocity = new Vector3(0f,0f,0f);
			myplayerGO.GetComponent<Rigidbody>().isKinematic = true;
		}
	}
}
