using UnityEngine;

public class Rotation2 : MonoBehaviour {

	public float rotSpeed;
	
	// Update is called once per frame
	void Update () {
		// Spins about local x at rotSpeed degrees per second, independent of frame rate.
		transform.Rotate(new Vector3(1,0,0) * Time.deltaTime * rotSpeed);
	}
}
