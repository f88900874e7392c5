// Stand-in for the MoPub ad network and its wrapper: banners and interstitials show nothing but a line.
// A rewarded video counts as loaded one second after it is requested, and the object tagged
// LevelManager hears of it and of the reward, as from the network's callbacks.
using System.Collections;
using UnityEngine;

public enum MoPubAdPosition {
	TopLeft
}

public static class MoPubAds {
	public const string _bannerAdUnitId = "banner";
	public const string _interstitialOnStartId = "interstitial-start";
	public const string _interstitialOnGpEndId = "interstitial-end";
	public const string _HeyZappVideoRewardId = "rewarded-video";

	public static void initBanner(string id, MoPubAdPosition position) {
	}

	public static void showBanner() {
	}

	public static void hideBanner() {
	}

	public static void loadAd(string id) {
	}

	public static void showAd(string id) {
		Debug.Log("ad: interstitial " + id);
	}

	public static void initializeRewardVideo(string id) {
	}

	public static void requestRewardVideo(string id) {
		GameObject manager = GameObject.FindGameObjectWithTag("LevelManager");
		manager.GetComponent<MonoBehaviour>().StartCoroutine(videoLoaded(manager));
	}

	static IEnumerator videoLoaded(GameObject manager) {
		yield return new WaitForSeconds(1f);
		manager.SendMessage("videoLoadedOrNot", true);
	}

	public static void showRewardVideo(string id) {
		Debug.Log("ad: rewarded video " + id);
		GameObject.FindGameObjectWithTag("LevelManager").SendMessage("gameReward");
	}
}
