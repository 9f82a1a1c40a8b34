/*
 * On start, eases both bands down by 39 units over one second with an elastic tween.
 */
using UnityEngine;

public class MoveIn : MonoBehaviour {
	
	public GameObject upperBand;
	public GameObject lowerBand;
	
	// Use this for initialization
	void Start () {
		iTween.MoveBy(upperBand, iTween.Hash("y", -39f, "time", 1f, "easetype", "easeOutElastic"));
		iTween.MoveBy(lowerBand, iTween.Hash("y", -39f, "time", 1f, "easetype", "easeOutElastic"));
	}
}
