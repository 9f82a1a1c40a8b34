// Stand-in for the EVP vehicle physics kit: the components and fields the game's scripts set.
// There is no driving model; the host moves the cars.
using UnityEngine;

namespace EVP
{
	public struct Wheel
	{
		public bool drive, steer;
	}

	public class VehicleController : MonoBehaviour
	{
		public Wheel[] wheels = new Wheel[4];
		public bool absEnabled, tcEnabled, espEnabled;

		/// <summary>Puts the car upright on its heading and stops its Rigidbody.</summary>
		public void ResetVehicle()
		{
			transform.rotation = Quaternion.Euler(0f, transform.eulerAngles.y, 0f);
			var rb = GetComponent<Rigidbody>();
			if (rb != null) rb.velocity = Vector3.zero;
		}
	}

	public class VehicleDamage : MonoBehaviour
	{
		public float damage;
		public void Repair() => damage = 0f;
	}

	public class VehicleCameraController : MonoBehaviour
	{
		public bool camSwitch;
		public int cameraMode;

		void Update()
		{
			if (!camSwitch) return;
			cameraMode = (cameraMode + 1) % 3;
			camSwitch = false;
		}
	}

	public class VehicleStandardInput : MonoBehaviour
	{
		public bool handBrake, carIsReverse;
	}

	public class VehicleRandomInput : MonoBehaviour { }

	public class RigidbodyPause : MonoBehaviour
	{
		public bool pause;
	}
}

namespace EVP.SimpleInput.Internal { }
