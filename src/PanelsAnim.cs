/*
 * Pops a UI panel in when enabled. Scale starts at zero and each frame moves 10% of the way to 1,
 * e.g. 0, 0.1, 0.19, 0.271, with Z kept at 1.
 */
using UnityEngine;

public class PanelsAnim : MonoBehaviour {

	private bool is_play;

	void OnEnable () {
		is_play = true;
		transform.gameObject.GetComponent<RectTransform> ().localScale = Vector3.zero;
	}

	void OnDisable () {
		is_play = false;		
	}

	void Update () {
		if (is_play) {
			transform.gameObject.GetComponent<RectTransform> ().localScale = new Vector3 (Mathf.Lerp (transform.gameObject.GetComponent<RectTransform> ().localScale.x, 1.0f, 0.1f),
				Mathf.Lerp (transform.gameObject.GetComponent<RectTransform> ().localScale.y, 1.0f, 0.1f), 1);
		}
	}
}
