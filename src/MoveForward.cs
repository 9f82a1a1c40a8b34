using UnityEngine;

public class MoveForward : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	// Moves 0.5 units per frame along local x, so speed follows frame rate.
	transform.Translate(new Vector3(1,0,0) * 0.5f);
	}
}
