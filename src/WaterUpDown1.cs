/*
 * Oscillates the object on y indefinitely. It first moves 0.5 units down over 3 s, then back up,
 * and each tween's oncomplete calls the other method.
 */
using UnityEngine;

public class WaterUpDown1 : MonoBehaviour {
	// Use this for initialization
	void Start () {
		MoveUp ();
	}



	void MoveUp () {
	
		// Each cycle's net movement is zero, so the object swings between its start point and 0.5
		// units below.
		iTween.MoveBy (gameObject, iTween.Hash ("y", -0.5f, "time", 3.0f, "easetype", "linear", "oncomplete", "moveDown")) ;
	}

	void moveDown () {
		iTween.MoveBy (gameObject, iTween.Hash ("y", 0.5f, "time", 3.0f, "easetype", "linear", "oncomplete", "MoveUp")) ;

	}


}
