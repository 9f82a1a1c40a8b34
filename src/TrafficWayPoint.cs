/*
 * Drives a traffic car around one of two looping routes: with iAmOut false it cycles waypoints 1
 * to 8, advanced by trafficIn triggers, and with it true it cycles 51 to 58, advanced by
 * trafficOut triggers. OnTriggerEnter raises and wraps wp, and Update turns toward the matching
 * waypoint and moves forward 0.2 units each frame.
 */
using UnityEngine;

public class TrafficWayPoint : MonoBehaviour
{
	Vector3 target;
	Quaternion rot;

	public bool iAmOut;

	public Transform wp1;
	public Transform wp2;
	public Transform wp3;
	public Transform wp4;
	public Transform wp5;
	public Transform wp6;
	public Transform wp7;
	public Transform wp8;
	public Transform wp51;
	public Transform wp52;
	public Transform wp53;
	public Transform wp54;
	public Transform wp55;
	public Transform wp56;
	public Transform wp57;
	public Transform wp58;

	bool onetime;
	/// <summary>
	/// Should start inside the chosen route's range, 1 to 8 or 51 to 58; other values leave target
	/// unchanged.
	/// </summary>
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


		if (!iAmOut)
		{
			if (wp == 1){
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
		else
		{
			if (wp == 51)
			{
				target = wp51.position;
			}
			else if (wp == 52)
			{
				target = wp52.position;
			}
			else if (wp == 53)
			{
				target = wp53.position;
			}
			else if (wp == 54)
			{
				target = wp54.position;
			}
			else if (wp == 55)
			{
				target = wp55.position;
			}
			else if (wp == 56)
			{
				target = wp56.position;
			}
			else if (wp == 57)
			{
				target = wp57.position;
			}
			else if (wp == 58)
			{
				target = wp58.position;
			}
		}
	}

	private void OnTriggerEnter(Collider other)
	{

		if (iAmOut)
		{
			if (other.gameObject.tag == "trafficOut")
			{
				// The first matching trigger advances at once; later ones only after a second, so
				// one marker touched twice in quick succession cannot skip a waypoint.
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
		else
		{
			if (other.gameObject.tag == "trafficIn")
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

		// Wraps the routes into loops: after waypoint 8 the value 9 returns to 1, and after 58 the
		// value 59 returns to 51.
		if (wp == 59)
		{
			wp = 51;
		}

		if (wp == 9)
		{
			wp = 1;
		}
	}

}
