/*
 * Moves a helicopter forward 0.5 units per frame, climbing after HeliUpTrigger; at LoseTrigger it
 * ends the level, winning only if the player car is still found at its carry path under the
 * helicopter.
 */
using UnityEngine;

public class HeloForward : MonoBehaviour {

	public Level12 MainScript;
	public bool HeliUp = false;

	public GameObject destroy1;
    public GameObject destroy2;
    public GameObject destroy3;
    public GameObject destroy4;

	// Use this for initialization
	void Start () 
	{

	}

	// Update is called once per frame
	//update based on frame rate.
	void Update () 
	{
		if(!HeliUp)
		{
			transform.Translate(Vector3.forward*0.5f);
		}
		else if(HeliUp)		
		{
			transform.Translate(new Vector3(0, 0.2f, 1.0f) * 0.5f);
		}

	}

	void OnTriggerEnter (Collider other)
	{
		if(other.gameObject.name =="HeliUpTrigger")
		{
			HeliUp = true;
			// Passing HeliUpTrigger removes the first two objects; LoseTrigger removes the other
			// two.
			Destroy(destroy1);
			Destroy(destroy2);			
		}
		else if(other.gameObject.name == "LoseTrigger")
		{
			Destroy(destroy3);
			Destroy(destroy4);
			if(GameObject.Find("HeliParent/Heli/TranfromForCar/myplayer") == null)
			{
				MainScript.Loss();
			}
			else
			{
				MainScript.Won();
			}

		}
	}
}
