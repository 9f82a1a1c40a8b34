/*
 * Moves an object along numbered waypoints: OnTriggerEnter raises wp when it touches an AMBTag
 * trigger, and Update maps wp to a target, turns toward it and moves forward. Touching the object
 * named "WP1 (8)" calls Loss on the level script instead.
 */
using UnityEngine;

public class Ambulance : MonoBehaviour
{
	Vector3 target;
	Quaternion rot;

	public Level11 MainScript;

	public Transform wp1;
	public Transform wp2;
	public Transform wp3;
	public Transform wp4;
	public Transform wp5;
	public Transform wp6;
	public Transform wp7;
	public Transform wp8;
	public Transform wp9;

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
		// Steering uses the target from the previous frame, because target is reassigned only
		// after the move below.
		Vector3 dir = target - transform.position;

		rot = Quaternion.LookRotation(dir);
		transform.Translate(Vector3.forward * 0.2f);
		transform.rotation = Quaternion.Slerp(transform.rotation, rot, turnSpeed * Time.deltaTime);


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
		else if (wp == 5)
		{
			target = wp5.position;
		}
		else if (wp == 6)
		{
			target = wp6.position;
		}
		else if (wp == 7)
		{
			target = wp7.position;
		}
		else if (wp == 8)
		{
			target = wp8.position;
		}


	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "WP1 (8)")
		{
			MainScript.Loss();
		}
		else if (other.gameObject.tag == "AMBTag")
		{
			// The first AMBTag hit advances at once; later hits count only a second after the last
			// advance: a hit at 10.0 sets timeTake to 11.0, so a hit at 10.5 is ignored and one at
			// 11.2 advances.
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
