/*
 * Flies a helicopter forward each frame, finding the carried player car 0.2 seconds after start; a
 * DropTrigger releases the car to physics and a HeliUpTrigger switches it to climbing.
 */
using UnityEngine;

public class HeliForward2 : MonoBehaviour {

	public Level13 MainScript;
	bool HeliUp = false;
	public GameObject myCar;

	public float forwardSpeed = 0.5f;
	
	// Use this for initialization
	void Start () 
	{
		Invoke("GetMyCar",0.2f);
	}

	void GetMyCar()
{
	myCar = GameObject.Find("HeliParent/Heli/TranfromForCar/myplayer");
}

	// Update is called once per frame
	//update based on frame rate.
	void Update () 
	{
		if(!HeliUp)
		{
			transform.Translate(Vector3.forward*forwardSpeed);
		}
		else if(HeliUp)		
		{
			// The climb step moves 0.1 up and 0.5 forward in local space per frame.
			transform.Translate(new Vector3(0, 0.2f, 1.0f) * 0.5f);
		}


	}

	void OnTriggerEnter (Collider other)
	{
		if(other.gameObject.name == "DropTrigger")
		{
			myCar.transform.parent = null;
			myCar.GetComponent<Rigidbody>().isKinematic = false;
		}

		if(other.gameObject.name == "HeliUpTrigger")
		{
			HeliUp = true;
		}

	}
}
