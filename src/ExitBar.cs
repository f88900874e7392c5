using UnityEngine;

public class ExitBar: MonoBehaviour 
{
    /// <summary>
    /// Set once this bar has turned, so that each gate turns once per level.
    /// </summary>
    public bool can_trigger;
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
