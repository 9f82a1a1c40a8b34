/*
 * Slides the object 170 units along x over 30 seconds, then snaps it back to a fixed start point
 * and repeats forever.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {

	void Start () {
		MoveUp();
	}
	void MoveUp () {
		// The oncomplete callback is named by the string moveDown, so renaming that method breaks
		// the loop without a compile error.
		iTween.MoveBy ( gameObject,  iTween.Hash("x", 170f, "time", 30f, "easetype", "linear", "oncomplete", "moveDown"));
	}
	void moveDown () {
		gameObject.transform.position = new Vector3(-88f, 19f, 90f);
		MoveUp();
	}
}
