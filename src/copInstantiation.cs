/*
 * spawnCop clones carInUse at spawnPoint and switches its control from standard to random input.
 * It names the clone "copCar" and makes it the template for the next spawn.
 */
using UnityEngine;

public class copInstantiation : MonoBehaviour {

	public GameObject carInUse;
	public Transform wPTrigger ;
	public GameObject spawnPoint ;

	private GameObject copCar ;


	void Start () {

		wPTrigger = GameObject.Find ("myplayer").GetComponent <Transform> () ;
	}

	public void spawnCop () {

		copCar = Instantiate (carInUse, spawnPoint.transform.position, spawnPoint.transform.rotation) ;

		// Later calls clone this clone, so each spawn copies the previous cop's current state.
		carInUse = copCar ;

		copCar.GetComponent <EVP.VehicleStandardInput>().enabled = false ;
		copCar.GetComponent <EVP.VehicleRandomInput>().enabled = true ;
		carInUse.name = "copCar" ;
	}

}
