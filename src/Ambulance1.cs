/*
 * Moves an object along four waypoints: touching an AMBTag trigger raises wp, and each frame
 * Update turns toward the matching waypoint and moves forward 0.2 units.
 */
using UnityEngine;

public class Ambulance1 : MonoBehaviour
{
	Vector3 target;
	Quaternion rot;

	public Level15 MainScript;

	public Transform wp1;
	public Transform wp2;
	public Transform wp3;
	public Transform wp4;

	bool onetime;
	public int wp;
	float timeTake;


	float turnSpeed = 1.5f;
	Rigidbody rb;
	void Start()
	{
		rb = GetComponent<Rigidbody>();
	}
	// Update is called once per frame
	void Update()
	{
		Vector3 dir = target - transform.position;

		rot = Quaternion.LookRotation(dir);
		transform.Translate(Vector3.forward * 0.2f);
		transform.rotation = Quaternion.Slerp(transform.rotation, rot, turnSpeed * Time.deltaTime);


		// Values of wp outside 1 to 4 leave target unchanged, so the object keeps heading for the
		// last target it was given.
		if (wp == 1)
		{
			target = wp1.position;
		}
		else if (wp == 2)
		{
			target = wp2.position;
		}
		else if (wp == 3)
		{
			target = wp3.position;
		}
		else if (wp == 4)
		{
			target = wp4.position;
		}
	

	}

	private void OnTriggerEnter(Collider other)
	{
		
		 if (other.gameObject.tag == "AMBTag")
		{
			if (!onetime)
			{
				onetime = true;
				timeTake = Time.time + 1;
				wp++;
			}
			else if (Time.time >= timeTake)
			{
				timeTake = Time.time + 1;
				wp++;
			}
		}
	}

}
