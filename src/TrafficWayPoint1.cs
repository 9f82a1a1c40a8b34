/*
 * Drives a traffic vehicle around one of two waypoint loops. Each frame it moves forward and turns
 * gradually toward target, then refreshes target from the waypoint that matches wp. When iAmOut is
 * true the loop uses wp1 to wp22; otherwise it uses wp51 to wp72. Trigger contacts with the loop's
 * tag advance wp at most once per second and wrap it back to the start of its loop, so the vehicle
 * circles indefinitely.
 */
using UnityEngine;

public class TrafficWayPoint1 : MonoBehaviour {
	private float currentPathPercent ;
	private float percentsPerSecond = 0.02f ;
	/// <summary>
	/// Picks both the waypoint range that Update reads and the trigger tag that advances wp.
	/// </summary>
	public bool iAmOut ;
	/// <summary>
	/// Outbound waypoints wp1 to wp22 are chosen when wp is 1 to 22 and iAmOut is true.
	/// </summary>
	public Transform wp1 ;
	public Transform wp2 ;
	public Transform wp3 ;
	public Transform wp4 ;
	public Transform wp5 ;
	public Transform wp6 ;
	public Transform wp7 ;
	public Transform wp8 ;
	public Transform wp9 ;
	public Transform wp10 ;
	public Transform wp11 ;
	public Transform wp12 ;
	public Transform wp13 ;
	public Transform wp14 ;
	public Transform wp15 ;
	public Transform wp16 ;
	public Transform wp17 ;
	public Transform wp18 ;
	public Transform wp19 ;
	public Transform wp20 ;
	public Transform wp21 ;
	public Transform wp22 ;

	// Part 2 waypoint

	public Transform wp51 ;
	/// <summary>
	/// Inbound waypoints wp51 to wp72 are chosen when wp is 51 to 72 and iAmOut is false.
	/// </summary>
	public Transform wp52 ;
	public Transform wp53 ;
	public Transform wp54 ;
	public Transform wp55 ;
	public Transform wp56 ;
	public Transform wp57 ;
	public Transform wp58 ;
	public Transform wp59 ;
	public Transform wp60 ;
	public Transform wp61 ;
	public Transform wp62 ;
	public Transform wp63 ;
	public Transform wp64 ;
	public Transform wp65 ;
	public Transform wp66 ;
	public Transform wp67 ;
	public Transform wp68 ;
	public Transform wp69 ;
	public Transform wp70 ;
	public Transform wp71 ;
	public Transform wp72 ;

	// end part 2 waypoint




	private Vector3 target ;
	private bool onetime ;
	/// <summary>
	/// Public, so the starting index comes from the inspector and must lie in the active range
	/// before any target is set.
	/// </summary>
	public int wp ;
	private Quaternion rot ;
	/// <summary>
	/// Earliest Time.time at which the next trigger contact may advance wp.
	/// </summary>
	private float timeTake ;
	/// <summary>
	/// Slerp factor per second; at 60 fps each frame turns through about 1.5 / 60 = 0.025 of the
	/// remaining angle.
	/// </summary>
	private float turnSpeed = 1.5f ;

	private Rigidbody rb ;


	void Start () {
		rb = GetComponent <Rigidbody> ();

	}

	// Update is called once per frame
	void Update () {
		
		// Uses the target from the previous frame, because target is refreshed only below, so a
		// waypoint change steers one frame later.
		Vector3 dir = target - transform.position ;


		// The distance is not scaled by deltaTime: at 0.2 units per frame the vehicle covers 12
		// units/s at 60 fps and 6 units/s at 30 fps.
		transform.Translate (Vector3.forward * 0.2f) ;


		rot =  Quaternion.LookRotation ( dir ) ;
		transform.rotation = Quaternion.Slerp (transform.rotation, rot, turnSpeed * Time.deltaTime) ;

		// sending traffic out




		if (iAmOut) {
				
			
		

			// In outbound mode, a wp outside 1 to 22 leaves target at its previous value.
			if (wp == 1) {
				target = wp1.position ;
			}
			else if (wp == 2) {
				target = wp2.position ;
			}
			else if (wp == 3) {
				target = wp3.position ;
			}
			else if (wp == 4) {
				target = wp4.position ;
			}
			else if (wp == 5) {
				target = wp5.position ;
			}
			else if (wp == 6) {
				target = wp6.position ;
			}

			else if (wp == 7) {
				target = wp7.position ;
			}

			else if (wp == 8) {
				target = wp8.position ;
			}
			else if (wp == 9) {
				target = wp9.position ;
			}
			else if (wp == 10) {
				target = wp10.position ;
			}
			else if (wp == 11) {
				target = wp11.position ;
			}
			else if (wp == 12) {
				target = wp12.position ;
			}
			else if (wp == 13) {
				target = wp13.position ;
			}
			else if (wp == 14) {
				target = wp14.position ;
			}
			else if (wp == 15) {
				target = wp15.position ;
			}
			else if (wp == 16) {
				target = wp16.position ;
			}
			else if (wp == 17) {
				target = wp17.position ;
			}
			else if (wp == 18) {
				target = wp18.position ;
			}
			else if (wp == 19) {
				target = wp19.position ;
			}
			else if (wp == 20) {
				target = wp20.position ;
			}
			else if (wp == 21) {
				target = wp21.position ;
			}
			else if (wp == 22) {
				target = wp22.position ;
			}







		} // clousure of iAmOut


		// part 2 wp


		else if ( wp == 51 ) {
			// Reached only when iAmOut is false; a wp outside 51 to 72 leaves the previous target.
			target = wp51.position ;
		}

		else if (wp == 52) {
			target = wp52.position ;
		}
		else if (wp ==53) {
			target = wp53.position ;
		}

		else if (wp == 54) {
			target = wp54.position ;

		}
		
		else if (wp == 55) {
			target = wp55.position ;

		}

		else if (wp == 56) {
			target = wp56.position ;
		}

		else if (wp == 57) {
			target = wp57.position ;

		}

		else if (wp == 58) {
			target = wp58.position ;
		}

		else if (wp == 59) {
			target = wp59.position ;
		}

		else if (wp == 60) {
			target = wp60.position ;
		}

		else if (wp == 61) {
			target = wp61.position ;
		}

		else if (wp == 62) {
			target = wp62.position ;
		}

		else if (wp == 63) {
			target = wp63.position ;
		}

		else if (wp == 64) {
			target = wp64.position ;
		}

		else if (wp == 65) {
			target = wp65.position ;
		}

		else if (wp == 66) {
			target = wp66.position ;
		}
		else if (wp == 67) {
			target = wp67.position ;
		}

		else if (wp == 68) {
			target = wp68.position ;
		}

		else if (wp == 69) {
			target = wp69.position ;
		}

		else if (wp == 70) {
			target = wp70.position ;
		}

		else if (wp == 71) {
			target = wp71.position ;
		}

		else if (wp == 72) {
			target = wp72.position ;
		}




	}


	void OnTriggerEnter  (Collider other) {

		// Outbound vehicles react only to "trafficOut" tags and inbound vehicles only to
		// "trafficIn" tags.
		if (iAmOut) {
			if (other.gameObject.tag == "trafficOut") {
				// This gates wp to one step per second. For example, a hit at t=5 advances wp and
				// sets timeTake to 6, a hit at 5.4 is ignored, and a hit at 6.2 advances again.
				if (!onetime) {
					onetime = true ;
					timeTake = Time.time + 1f ;
					wp ++ ;
				} else if (Time.time >= timeTake) {
					timeTake = Time.time + 1f ;
					wp ++ ;
				}
		

			}
			
		} 
		else if (other.gameObject.tag == "trafficIn") {
				if (!onetime) {
					onetime = true ;
					timeTake = Time.time + 1f ;
					wp ++ ;
				} else if (Time.time >= timeTake) {
					timeTake = Time.time + 1f ;
					wp ++ ;
				}
			
			}

		// Wraps each loop after its last waypoint: 72+1=73 becomes 51 and 22+1=23 becomes 1. Both
		// checks run in either mode.
		if (wp == 73) {
			wp = 51 ;
		}

		if (wp == 23) {
			wp = 1 ;
		}



	}




	


}
