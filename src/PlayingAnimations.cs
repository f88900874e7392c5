/*
 * Plays the assigned Animation's default clip as soon as the object wakes.
 */
using UnityEngine;

public class PlayingAnimations : MonoBehaviour {

	public Animation anim;

	void Awake () {
		anim.Play ();
	}
}
