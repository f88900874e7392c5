/*
 * Parking spot in front of a shelf. When the car stops on it, the car is paused, the driving
 * camera hands over to the rack camera, the next spot is activated, the pause button is hidden and
 * this spot disables itself. Each spot therefore fires once per activation.
 */
using UnityEngine;
using EVP;

public class RackParking : MonoBehaviour {

	public CamChange cam_change;
	private VehicleCameraController vehicle_camcontroller;
	public VehicleController vehicle_controller;
	public RigidbodyPause rig_pause;
	public bool ischecked;
	public GameObject next_parking;
	public GameObject hide_icons;

	void Start () {
		vehicle_controller = GameObject.FindGameObjectWithTag ("Player").GetComponent<VehicleController> ();
		rig_pause = GameObject.FindGameObjectWithTag ("Player").GetComponent<RigidbodyPause> ();
		cam_change = Camera.main.GetComponent<CamChange> ();
		vehicle_camcontroller = Camera.main.GetComponent<VehicleCameraController> ();
		hide_icons = GameObject.FindGameObjectWithTag("HideIcons");
		ischecked = false;
	}

	/// <summary>
	/// OnEnable runs on every activation, so a spot reactivated later can trigger again.
	/// </summary>
	void OnEnable () {
		ischecked = false;
	}

	void OnTriggerStay (Collider col) {
		// Same stop test as the destination: speed between -1.5 and 1, and Test1 within 1.5 units.
		if (col.tag == "Test1" && vehicle_controller.speed < 1f && vehicle_controller.speed > -1.5f && !ischecked && Vector3.Distance (transform.position, GameObject.FindGameObjectWithTag ("Test1").transform.position) < 1.5f) {
			GameObject.Find("Item[Button](Clone)").SetActive(false);
			rig_pause.pause = true;
			vehicle_camcontroller.enabled = false;
			cam_change.enabled = true;
			if(next_parking){
				next_parking.SetActive (true);
			}
			ischecked = true;
			GameObject.FindGameObjectWithTag ("LevelManager").GetComponent<GameManager> ().showPause (false);	
			gameObject.SetActive (false);
		}
	}
}
