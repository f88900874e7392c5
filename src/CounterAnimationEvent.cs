/*
 * Finishes the counter sequence and returns control to the player. Start resolves the vehicle,
 * camera and level-manager components, marks the game complete and calls cartDone. It then calls
 * enableAll, which zeroes inputs, unpauses the vehicle rigidbody, hides the exit point and the
 * item button, re-enables the vehicle controllers, turns off the counter camera and shows the
 * final destination.
 */
using UnityEngine;

public class CounterAnimationEvent : MonoBehaviour 
{

	public EVP.VehicleController vc;
	public EVP.VehicleCameraController vcc;
	public CamChangeForCounter ccfc;
	public GameManager level_manager;
	public GameObject exit_point;
	public GameObject final_destination;
	/// <summary>
	/// Start runs only the first time this component is enabled, which happens after
	/// CamChangeForCounter's five-second wait.
	/// </summary>
	void Start () 
	{
		vc = GameObject.FindGameObjectWithTag("Player").GetComponent<EVP.VehicleController>();
		ccfc = Camera.main.GetComponent<CamChangeForCounter>();
		vcc = Camera.main.GetComponent<EVP.VehicleCameraController>();
		level_manager = GameObject.FindGameObjectWithTag("LevelManager").GetComponent<GameManager>();
		level_manager.is_gamecomplete = true;
		level_manager.cartDone();
		enableAll();

	}

	public void enableAll()
	{
		vc.throttleInput = 0f;
		vc.brakeInput = 0f;
		GameObject.FindGameObjectWithTag("Player").GetComponent<EVP.RigidbodyPause>().pause = false;

		exit_point.SetActive(false);
		GameObject.Find("Item[Button](Clone)").SetActive(false);
		vc.enabled = true;
		vcc.enabled = true;
		ccfc.enabled = false;
		final_destination.SetActive(true);
		Debug.Log("Enable All");
	}
}
