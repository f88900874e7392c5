// Stand-ins for two UI plug-ins: the mini-map (bl_MiniMap) and the on-screen steering wheel (SteeringWheel).
using UnityEngine;

public class bl_MiniMap : MonoBehaviour {
	public GameObject m_Target;
}

public class SteeringWheel : MonoBehaviour {
	public float angle;
	public float maximumSteeringAngle = 200f;

	public float GetClampedValue() {
		return angle / maximumSteeringAngle;
	}
}
