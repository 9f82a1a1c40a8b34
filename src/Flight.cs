/*
 * Rocks the object about Z: UpMethod and DownMethod each pick a random 1 to 7 degree tilt, one
 * each way, and schedule the other after three seconds, while Update eases toward that tilt.
 */
using UnityEngine;

public class Flight : MonoBehaviour
{
	public int i;
	Quaternion target;
	// Use this for initialization
	void Start()
	{
		if (i == 1)
		{
			UpMethod();

		}
		else
		{
			DownMethod();
		}
	}

	// Update is called once per frame
	void Update()
	{
		transform.rotation = Quaternion.Slerp(transform.rotation, target, Time.deltaTime);
	}

	void UpMethod()
	{
		target = Quaternion.Euler(0, 0, Random.Range(1f, 7f));
		Invoke("DownMethod", 3);
	}


	void DownMethod()
	{
		target = Quaternion.Euler(0, 0, Random.Range(-1f, -7f));
		Invoke("UpMethod", 3);
	}



}
