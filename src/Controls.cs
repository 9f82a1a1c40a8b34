/*
 * UI button handlers for the player's car: Update polls each frame for the object named myplayer
 * and, once found, caches its vehicle, damage and input components plus the main camera's
 * controller; the handlers then reset, repair, switch camera, flip driving aids and set the
 * handbrake through those references.
 */
using UnityEngine;
using EVP;

public class Controls : MonoBehaviour {

	public VehicleController vehicle;
	public VehicleDamage damage;

	public VehicleCameraController myCamera;

	public VehicleStandardInput input;

	public bool setup = false;

	void Update () {
		// setup stops the search after the first successful lookup and is never cleared, so a
		// replaced player car is not looked up again.
		if(setup == false) {
			GameObject myPlayer = GameObject.Find("myplayer");
			if(myPlayer != null) {
				setup = true;
				vehicle = myPlayer.GetComponent<VehicleController>();
				damage = myPlayer.GetComponent<VehicleDamage>();
				myCamera = Camera.main.GetComponent<VehicleCameraController>();
				input = myPlayer.GetComponent<VehicleStandardInput>();
			}
		}
	}

	public void ResetVehicle() {
		vehicle.ResetVehicle();
	}

	public void RepairVehicle() {
		damage.Repair();
	}

	public void VehicleCamSwitch() {
		myCamera.camSwitch = true;
	}

	public void AbsToggle() {
		if(vehicle.absEnabled) {
			vehicle.absEnabled = false;
		}
		else {
			vehicle.absEnabled = true;
		}
	}

	public void TcToggle() {
		if(vehicle.tcEnabled) {
			vehicle.tcEnabled = false;
		}
		else {
			vehicle.tcEnabled = true;
		}
	}

	public void EpsToggle() {
		if(vehicle.espEnabled) {
			vehicle.espEnabled = false;
		}
		else {
			vehicle.espEnabled = true;
		}
	}

	public void HandBrakeOn() {
		input.handBrake = true;
		input.carIsReverse = true;
	}

	public void HandBrakeOff() {
		input.handBrake = false;
		input.carIsReverse = false;
	}
}
