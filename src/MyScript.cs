/*
 * Only holds a button and a text reference; it has no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyScript : MonoBehaviour {

	public GameObject btn_removeAds;
	public Text my_text;

}
