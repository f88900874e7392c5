/*
 * Level-select screen. current_level is static, so the chosen level survives scene loads for
 * GameManager. Start selects the furthest saved level, capped at the last entry, and btnEvents
 * lets the player pick any level up to the saved LevelNo.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using EVP;

public class LevelSelection : MonoBehaviour {

	public GameObject[] levels;
	public GameObject[] selected_levels;
	public static int current_level;

	void Awake () {
		MoPubAds.hideBanner ();
	}

	// Use this for initialization
	void Start () {
		current_level = Mathf.Min (PlayerPrefs.GetInt ("LevelNo"), levels.Length - 1); 
		unlockingLevels (current_level);
		if (PlayerPrefs.GetInt ("RemoveAds") != 1) {
			MoPubAds.showAd (MoPubAds._interstitialOnStartId);
		}
	}

	public void unlockingLevels(int val){
		for(int k = 0;k < levels.Length;k++){
			// Entries up to val are hidden and later ones shown.
			if(k <= val){
				levels[k].SetActive (false);
			}else{
				levels[k].SetActive (true);
			}
		}
		for(int n=0;n<selected_levels.Length;n++){
			if(n == val){
				selected_levels[n].SetActive (true);
			}else{
				selected_levels[n].SetActive (false);
			}
		}
	}

	public void btnEvents(int val){
		// Example: with LevelNo 3, tapping level 5 is ignored.
		if(val <= PlayerPrefs.GetInt("LevelNo")){
			current_level = val;
			for (int i = 0; i < selected_levels.Length; i++) {
				if (i == current_level) {
					selected_levels [i].SetActive (true);
				} else {
					selected_levels [i].SetActive (false);
				}
			}
		}
	}

	public void nextBtn(){
		Application.LoadLevel ("Loading");
	}

	public void backBtn(){
		Application.LoadLevel ("MainMenu");
	}
}
