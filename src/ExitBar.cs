using UnityEngine;

public class ExitBar: MonoBehaviour 
{
    /// <summary>
    /// Being static, this flag is shared by every ExitBar and kept across scene loads.
    /// </summary>
    public static bool can_trigger;
    public GameObject bar;
    void Update () 
	{
	
	}

    void OnTriggerStay(Collider col)
    {
        if (col.tag == "PlayerCollider" && !can_trigger)
        {
            // Rotate is relative, so without the flag the bar would keep turning on every physics
            // step.
            bar.transform.Rotate(new Vector3(transform.rotation.x, 326.7945f, transform.rotation.z));
            can_trigger = true;
        }
    }
}
