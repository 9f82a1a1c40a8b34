/*
 * Hides every direct child of this object unless the root is named myplayer, aiplayer or copCar.
 */
using UnityEngine;


public class NetwheelFix : MonoBehaviour {

	void Start () 
    { 
		if(this.transform.root.name != "myplayer" && this.transform.root.name != "aiplayer" && this.transform.root.name != "copCar"){
			foreach(Transform t in this.gameObject.transform){
				t.gameObject.SetActive(false);
			}
		}
	}
}
