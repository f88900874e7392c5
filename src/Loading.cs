/*
 * Intermediate scene that asynchronously loads the gameplay scene, used by restart and next level.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {
	
	IEnumerator Start () {
		AsyncOperation async = Application.LoadLevelAsync ("newGamePlay");
		yield return async;
	}
}
