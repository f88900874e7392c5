// Stand-in for the analytics plug-in (GoogleAnalytics, GameAnalytics_Views) and the maker's helpers
// (AGameUtils): a logged view is printed; the store page and the feedback mail open as links.
using UnityEngine;

public enum GameAnalytics_Views {
	Main_Menu,
	CarSelection_View,
	Game_Play
}

public class GoogleAnalytics {
	public static GoogleAnalytics instance = new GoogleAnalytics();

	public void SendlogForView(GameAnalytics_Views view) {
		Debug.Log("analytics: " + view);
	}
}

public static class AGameUtils {
	// The analytics stand-in has nothing to start.
	public static void initAnalytics() {
	}

	public static void rateUsLink() {
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.supermarket");
	}

	public static void SendFeedbackMail() {
		Application.OpenURL("mailto:feedback@example.com?subject=Feedback");
	}
}
