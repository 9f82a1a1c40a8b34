using UnityEngine;

public class Rotation : MonoBehaviour {

	public float rotSpeed;
	
	// Update is called once per frame
	void Update () {
		// Spins about local up at rotSpeed degrees per second, independent of frame rate.
		transform.Rotate(Vector3.up * Time.deltaTime * rotSpeed);
	}
}
