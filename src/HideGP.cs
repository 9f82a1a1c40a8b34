/*
 * Hides the proxy +1 button with id 1 when the scene starts.
 */
using UnityEngine;

public class HideGP : MonoBehaviour {
	
	void Start () {
		AN_PlusButtonProxy.hide(1);
	}
	
}
