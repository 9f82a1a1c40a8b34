/*
 * Bobs the object along z indefinitely. iTween moves it 0.5 units over 3 s, and each tween's
 * oncomplete names the opposite method, so MoveUp and moveDown alternate.
 */
using UnityEngine;

public class WaterUpDown : MonoBehaviour {

	// Use this for initialization
	void Start () {
		MoveUp ();
	}



	void MoveUp () {

		// The oncomplete strings must match the method names exactly, including case, or the loop
		// stops.
		iTween.MoveBy (gameObject, iTween.Hash ("z", 0.5f, "time", 3.0f, "easetype", "linear", "oncomplete", "moveDown")) ;
	}

	void moveDown () {
		iTween.MoveBy (gameObject, iTween.Hash ("z", -0.5f, "time", 3.0f, "easetype", "linear", "oncomplete", "MoveUp")) ;

	}

}
