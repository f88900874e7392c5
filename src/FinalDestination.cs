/*
 * Ends a level when the player's car stops at the destination. The trigger fires once the vehicle
 * is nearly still and close enough; it then brakes and pauses the car, shows the completion screen
 * and stops the level timer through GameManager.is_destination.
 */
using UnityEngine;
using EVP;
using DG.Tweening;

public class FinalDestination : MonoBehaviour {
	private VehicleController vehicle_controller;
	private bool ischecked;

	public GameManager level_manager;

	void OnEnable () {
		vehicle_controller = GameObject.FindGameObjectWithTag ("Player").GetComponent<VehicleController> ();
		level_manager = GameObject.FindGameObjectWithTag ("LevelManager").GetComponent<GameManager> ();
		// Reset on each enable so the destination can fire again after being reactivated.
		ischecked = false;
	}

	void OnTriggerStay (Collider col) {
		// Speed must lie between -1.5 and 1, and the Test1 object must be within 1.5 units.
		// ischecked keeps this once-only while the car stays inside.
		if (col.tag == "Test1" && vehicle_controller.speed < 1f && vehicle_controller.speed > -1.5f && !ischecked && Vector3.Distance (transform.position, GameObject.FindGameObjectWithTag ("Test1").transform.position) < 1.5f) {
			vehicle_controller.throttleInput = 0f;
			vehicle_controller.brakeInput = 1.0f;
			GameObject.FindGameObjectWithTag ("Player").GetComponent<RigidbodyPause> ().pause = true;
			MoPubAds.showAd (MoPubAds._interstitialOnGpEndId);
			// Panel 12 shows only on level 9 with saved progress of at least 9; every other finish
			// shows panel 5.
			if(PlayerPrefs.GetInt("LevelNo") >= 9 && LevelSelection.current_level == 9){
				level_manager.activatingPanels(12); // last level screen
			}else{
				level_manager.activatingPanels(5);
			}
			GameObject.FindGameObjectWithTag("CarAudio").SetActive(false); // Remove audios
			Camera.main.SendMessage("gameComplete");
			level_manager.is_destination = true;
			ischecked = true;
		}
	}
}
