/*
 * Plays the game's one-shot sound effects on the camera's AudioSource. Other scripts call these
 * methods by name through Camera.main.SendMessage or GetComponent, and PlayOneShot lets them
 * overlap.
 */
using UnityEngine;

public class GamePlaySounds : MonoBehaviour {

	public AudioClip game_complete;
	public AudioClip game_fail;
	public AudioClip item_pick;
	public AudioClip wrong_pick;
	public AudioSource audio_source;
	public AudioClip msg;

	void Awake () {
		audio_source = gameObject.GetComponent<AudioSource> ();
	}

	public void gameComplete(){
		audio_source.PlayOneShot (game_complete);
	}

	public void gameFail(){
		audio_source.PlayOneShot (game_fail);
	}

	public void itemPick(){
		audio_source.PlayOneShot (item_pick);
	}

	public void wrongPick(){
		audio_source.PlayOneShot (wrong_pick);
	}

	public void Msg(){
		audio_source.PlayOneShot (msg);
	}

}
