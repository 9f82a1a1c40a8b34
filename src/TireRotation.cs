using UnityEngine;

public class TireRotation : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Rotates 2 degrees per frame, not per second, so the spin rate follows the frame rate.
		transform.Rotate(Vector3.forward * 2);
	}
}
