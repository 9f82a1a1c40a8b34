/*
 * Points this object at firstPoint while the manager's PickBtn is set, and at winningPoint once
 * PickBtn becomes null.
 */
using UnityEngine;

public class ArrowPointerLvl11 : MonoBehaviour {
	public Transform winningPoint;
	public Transform firstPoint;
	public Level11 manager;
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt (manager.PickBtn == null ? winningPoint : firstPoint);
	}
}
