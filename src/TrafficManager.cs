/*
 * Spawns five traffic cars once at Start. Each carInUse prefab is cloned at the matching spawn
 * point's position and rotation, and the field is then overwritten with the clone, renamed
 * trafficCar1 to trafficCar5.
 */
using UnityEngine;

public class TrafficManager : MonoBehaviour
{
	public GameObject carInUse1;
	public GameObject carInUse2;
	public GameObject carInUse3;
	public GameObject carInUse4;
	public GameObject carInUse5;


	public GameObject spawnPoint1;
	public GameObject spawnPoint2;
	public GameObject spawnPoint3;
	public GameObject spawnPoint4;
	public GameObject spawnPoint5;
	public GameObject spawnPoint6;


	GameObject trafficCar;

	// Use this for initialization
	void Start()
	{

		trafficCar = Instantiate(carInUse1, spawnPoint1.transform.position, spawnPoint1.transform.rotation);
		// From here the field holds the scene clone, not the prefab, so later code reading
		// carInUse1 reaches the spawned car.
		carInUse1 = trafficCar;
		carInUse1.name = "trafficCar1";

		trafficCar = Instantiate(carInUse2, spawnPoint2.transform.position, spawnPoint2.transform.rotation);
		carInUse2 = trafficCar;
		carInUse2.name = "trafficCar2";

		trafficCar = Instantiate(carInUse3, spawnPoint3.transform.position, spawnPoint3.transform.rotation);
		carInUse3 = trafficCar;
		carInUse3.name = "trafficCar3";

		trafficCar = Instantiate(carInUse4, spawnPoint4.transform.position, spawnPoint4.transform.rotation);
		carInUse4 = trafficCar;
		carInUse4.name = "trafficCar4";

		trafficCar = Instantiate(carInUse5, spawnPoint5.transform.position, spawnPoint5.transform.rotation);
		carInUse5 = trafficCar;
		carInUse5.name = "trafficCar5";
	}


}
