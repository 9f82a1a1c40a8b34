/*
 * One second after starting, destroys this object unless its hierarchy root is named myplayer.
 */
using UnityEngine;

public class SparkSelfDestory : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		Invoke("destorySelf", 1f);
	}

	public void destorySelf()
	{
		if (transform.root.name != "myplayer")
		{
			Destroy(gameObject);
		}

	}

}
