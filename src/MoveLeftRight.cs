/*
 * Bobs its object endlessly: each tween moves 1 unit over 2.5 seconds and, when done, calls the
 * other method by its exact name.
 */
using UnityEngine;

public class MoveLeftRight : MonoBehaviour {

	// Use this for initialization
	void Start () {
		moveDown();
	}
	
	void MoveUp(){
		iTween.MoveBy(gameObject, iTween.Hash("y", 1f, "time", 2.5f, "easetype", "linear", "oncomplete","moveDown"));
	}
	
	void moveDown(){
		iTween.MoveBy(gameObject, iTween.Hash("y", -1f, "time", 2.5f, "easetype", "linear", "oncomplete","MoveUp"));
	}
}
