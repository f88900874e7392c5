// Stand-in for the EVP vehicle physics plug-in: plain fields; the host sets speed.
using UnityEngine;

namespace EVP {
	public class VehicleController : Behaviour {
		public float throttleInput;
		public float brakeInput;
		public float steerInput;
		public float speed;
	}

	public class VehicleCameraController : Behaviour {
		public Transform target;
	}

	public class RigidbodyPause : Behaviour {
		public bool pause;
	}
}
