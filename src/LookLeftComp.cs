/*
 * Forwards Complete to the main camera's CamChange.LookLeft after logging a marker.
 */
using UnityEngine;

public class LookLeftComp : MonoBehaviour {

	public void Complete(){
		Debug.Log ("11111111");
		Camera.main.GetComponent<CamChange> ().LookLeft ();
	}
}
