/*
 * Drives a camera cut-scene in two phases. While is_look is false, the camera eases toward the car
 * point at height 6.5, faces the driver and plays the driver's "LookLeft" clip. Once that clip
 * passes 2.5 seconds, the camera eases toward the rack point at height 7 with zero rotation. The
 * level manager is then told to enable rack clicks and to activate panels 0 and 2. OnEnable finds
 * the tagged objects and clears is_look, so each enable restarts the sequence.
 */
using UnityEngine;

public class CamChange : MonoBehaviour 
{
	public GameObject rack_point;
	public GameObject car_point;
	public GameObject driver;

	public float speed;
	public bool is_look;

	public float anim_time;
	public bool is_animate_left;

	Animation anim ;

	void OnEnable()
	{
		rack_point = GameObject.FindGameObjectWithTag("RackCamPoint");
		driver = GameObject.FindGameObjectWithTag("Driver");
		car_point = GameObject.FindGameObjectWithTag("CarPoint");
		is_look = false;
		is_animate_left = true;
	}

	void OnDisable()
	{
		is_animate_left = false;
		is_look = true;
	}

	void Update()
	{
		if(!is_look)
		{
			// Each axis moves the fraction speed of the remaining gap per frame; with speed 0.1, x
			// 0 and a target of 10, x becomes 1, then 1.9. The y target is fixed at 6.5, not the
			// car point's height.
			gameObject.transform.position = new Vector3(Mathf.Lerp(gameObject.transform.position.x, car_point.transform.position.x, speed), Mathf.Lerp(gameObject.transform.position.y, 6.5f, speed), Mathf.Lerp(gameObject.transform.position.z, car_point.transform.position.z , speed));
			transform.LookAt(driver.transform);
			driver.GetComponentInParent<Animation>().Play("LookLeft");
		}
		else
		{
			gameObject.transform.position = new Vector3(Mathf.Lerp(gameObject.transform.position.x, rack_point.transform.position.x, speed), Mathf.Lerp(gameObject.transform.position.y, 7f , speed), Mathf.Lerp(gameObject.transform.position.z, rack_point.transform.position.z , speed));
			gameObject.transform.rotation = Quaternion.Euler(0, 0, 0);
		}
		// The !is_look guard means the level manager is messaged once per enable, on the first
		// frame the clip time exceeds 2.5.
		if(driver.GetComponentInParent<Animation>()["LookLeft"].time > 2.5f  && !is_look)
		{
			is_look = true;
			GameObject.FindGameObjectWithTag("LevelManager").SendMessage("enableRackCLick",true);
			GameObject.FindGameObjectWithTag("LevelManager").GetComponent<GameManager>().activatingPanels(0,2);
		}
	}

	public void DriverLook()
	{
		driver.GetComponentInParent<Animation>().Play("LookStraight");
	}

	public void LookLeft()
	{
		is_animate_left = false;
	}

}
