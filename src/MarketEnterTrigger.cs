/*
 * Opens every door animation when Test1 enters and closes them 3 s later. Restarting the coroutine
 * means each new entry pushes the close back.
 */
using UnityEngine;
using System.Collections;

public class MarketEnterTrigger : MonoBehaviour {

	public Animation[] anim;

	void OnTriggerEnter (Collider col) {
		if (col.tag == "Test1") {
			for (int i = 0; i < anim.Length; i++) {
				anim [i].Play ("DoorOpen");
			}
			StopAllCoroutines ();
			StartCoroutine (Wait (3f));
		}
	}

	IEnumerator Wait(float wait){
		yield return new WaitForSeconds (wait);
		for(int k = 0;k < anim.Length;k++){
			anim[k].Play("DoorClose");
		}
	}
}
