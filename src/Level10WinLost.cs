/*
 * Ends the Level10 race when a car's root object enters this trigger: the player's car wins and
 * the rival's car loses.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Level10WinLost : MonoBehaviour {
	public Level10 level10;

	// Use this for initialization
	void Start () {
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.transform.root.name == "myplayer")
        {
			Debug.Log ("wo");
			level10.Won();
        }
		else if (other.gameObject.transform.root.name == "aiplayer")
		{
			level10.Loss();
		}
    }
}
