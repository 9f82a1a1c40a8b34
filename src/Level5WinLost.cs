/*
 * Ends the Level5 round on contact: a collider whose root is myplayer calls Won, and one whose
 * root is aiplayer calls Loss.
 */
using UnityEngine;

public class Level5WinLost : MonoBehaviour {

    public Level5 level5;
    void Start () 
    {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.transform.root.name == "myplayer")
        {
            Debug.Log("wo");
            level5.Won();
        }
        else if (other.gameObject.transform.root.name == "aiplayer")
        {
            level5.Loss();
        }

    }
}
