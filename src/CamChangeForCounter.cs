/*
 * Plays the same driver-look cut-scene as the counter-side camera, then hands off to the counter.
 * It eases toward the car point at height 6.5 while the driver's "LookLeft" clip plays. After 2.5
 * seconds of that clip it moves to the rack point at height 8, facing yaw 146. It activates panel
 * 0, plays the counter animation and, five seconds later, enables counter_anim_event. rack_point
 * is never looked up here, so it must be assigned before is_look turns true. ExitPoint enables
 * this component, and CounterAnimationEvent disables it again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CamChangeForCounter : MonoBehaviour 
{
	public GameObject rack_point;
	public GameObject car_point;
	public GameObject driver;
	public float speed;
	public bool is_look;

	public float anim_time;


	public GameManager level_manager;
	public Animation counter_anim;
	Animation anim;
	public CounterAnimationEvent counter_anim_event;
	void OnEnable()
	{
		driver = GameObject.FindGameObjectWithTag("Driver");
		car_point = GameObject.FindGameObjectWithTag("CarPoint");
		is_look = false;
	}

	void Update()
	{
		if(!is_look)
		{
			gameObject.transform.position = new Vector3(Mathf.Lerp(gameObject.transform.position.x, car_point.transform.position.x, speed), Mathf.Lerp(gameObject.transform.position.y, 6.5f, speed), Mathf.Lerp(gameObject.transform.position.z, car_point.transform.position.z , speed));
			transform.LookAt(driver.transform);
			driver.GetComponentInParent<Animation>().Play("LookLeft");
		}
		else
		{
			gameObject.transform.position = new Vector3(Mathf.Lerp(gameObject.transform.position.x, rack_point.transform.position.x, speed), Mathf.Lerp(gameObject.transform.position.y, 8f , speed), Mathf.Lerp(gameObject.transform.position.z, rack_point.transform.position.z , speed));
			gameObject.transform.rotation = Quaternion.Euler(0, 146, 0);
		}
		// This runs only once per enable, because is_look is set true before the hand-off.
		if(driver.GetComponentInParent<Animation>()["LookLeft"].time > 2.5f  && !is_look)
		{
			is_look = true;
			level_manager.activatingPanels(0);
			counterAnimation(true);
		}
	}

	public void DriverLook()
	{
		driver.GetComponentInParent<Animation>().Play("LookStraight");
	}

	/// <summary>
	/// Passing false does nothing. Setting val to false only changes the local copy.
	/// </summary>
	public void counterAnimation(bool val)
	{
		if(val)
		{
			counter_anim.Play();
			StartCoroutine (Wait(5f));
			val = false;
		}


	}

	/// <summary>
	/// Enabling the event component after the delay lets its Start hand control back to the
	/// vehicle.
	/// </summary>
	IEnumerator Wait(float wait) 
	{
        yield return new WaitForSeconds(wait);
        
        counter_anim_event.enabled = true;
	}

}
