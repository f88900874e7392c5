/*
 * Stops the car at the exit point and starts the counter camera scene. While the player's collider
 * stays in the trigger, it acts once the vehicle speed is between -1 and 1. It then pauses the
 * rigidbody, zeroes throttle, applies full brake, disables the vehicle camera and enables
 * CamChangeForCounter.
 */
using UnityEngine;

public class ExitPoint : MonoBehaviour 
{
	public GameManager level_manager;
    public EVP.VehicleController vehicle_controller;
    public EVP.VehicleCameraController vcc;
    public CamChangeForCounter ccf;
    bool is_trigger;

    void Awake()
    {
        vehicle_controller = GameObject.FindGameObjectWithTag("Player").GetComponent<EVP.VehicleController>();
        ccf = Camera.main.GetComponent<CamChangeForCounter>();
        vcc = Camera.main.GetComponent<EVP.VehicleCameraController>();
        level_manager = GameObject.FindGameObjectWithTag("LevelManager").GetComponent<GameManager>();
    }

    void OnTriggerStay(Collider col)
    {
        // The is_trigger flag limits this to one hand-off, even though OnTriggerStay fires every
        // physics step.
        if(col.tag == "PlayerCollider" && vehicle_controller.speed < 1f && vehicle_controller.speed > -1f && !is_trigger)
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<EVP.RigidbodyPause>().pause = true;
            vehicle_controller.throttleInput = 0f;
            vehicle_controller.brakeInput = 1f;
            vcc.enabled = false;
            // Enabling the component runs its OnEnable, which clears is_look and starts the
            // cut-scene.
            ccf.enabled = true;
            is_trigger = true;
        }
    }
}
