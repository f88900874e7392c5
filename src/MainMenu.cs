/*
 * Main menu. Awake initializes analytics and ads, then menuEvents handles button names. Exit only
 * sets is_exit, and Update swaps the exit dialogue and the main menu every frame from that flag,
 * so 'No' restores the menu. The remove-ads button is hidden once the saved RemoveAds flag is 1.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

	private bool is_exit;
	public GameObject main_menu;
	public GameObject exit_dailogue;
	public GameObject btn_removeAds;
	/// <summary>
	/// Static flag set by GameManager when returning here.
	/// </summary>
	public static bool is_menu;

	// Use this for initialization
	void Awake () {
		AGameUtils.initAnalytics();
		GoogleAnalytics.instance.SendlogForView (GameAnalytics_Views.Main_Menu);
		MoPubAds.initBanner(MoPubAds._bannerAdUnitId, MoPubAdPosition.TopLeft);
		MoPubAds.loadAd (MoPubAds._interstitialOnStartId);
		MoPubAds.initializeRewardVideo (MoPubAds._HeyZappVideoRewardId);
	} 
	
	void Start () {
		MoPubAds.showBanner();
		MoPubAds.showAd (MoPubAds._interstitialOnStartId);
	}

	public void menuEvents(string name){
		if (name == "Play") {
			Application.LoadLevel ("LevelSelection");
		} else if (name == "RateUs") {
			AGameUtils.rateUsLink ();
		} else if (name == "FeedBack") {
			AGameUtils.SendFeedbackMail ();
		} else if (name == "Exit") {
			MoPubAds.showAd (MoPubAds._interstitialOnStartId);
			is_exit = true;
		} else if (name == "No") {
			is_exit = false;
		} else if (name == "Yes") {
			Application.Quit ();
		}else if(name == "RemoveAds"){
		}
	}

	void Update () {
		if (is_exit) {
			exit_dailogue.SetActive (true);
			main_menu.SetActive (false);
		} else {
			exit_dailogue.SetActive (false);
			main_menu.SetActive (true);
		}

		if (PlayerPrefs.GetInt ("RemoveAds") == 1) {
			btn_removeAds.SetActive (false);
		}
	}
}
