/*
 * Walks the main menu, level selection, car selection and loading scenes through typed commands.
 * It checks which scene each button loads, which panels and locks show, and what is stored in
 * PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play {
	[Fact]
	public void PlayLoadsLevelSelection() {
		start("MainMenu");
		Assert.Contains("scene: LevelSelection", run("press MainMenu menuEvents Play"));
	}

	[Fact]
	public void MenuButtons() {
		Assert.Contains("animation: Title TitleShow", start("MainMenu"));
		run("press MainMenu menuEvents Exit");
		Assert.True(shows("ExitDialogue") && !shows("Menu"));
		run("press MainMenu menuEvents No");
		Assert.True(shows("Menu") && !shows("ExitDialogue"));
		Assert.Contains("open: https://play.google.com/store/apps/details?id=com.example.supermarket", run("press MainMenu menuEvents RateUs"));
		Assert.Contains("open: mailto:", run("press MainMenu menuEvents FeedBack"));
		Assert.True(shows("RemoveAds"));
		// The RemoveAds button is expected to hide within one step once the preference is set to
		// 1.
		PlayerPrefs.SetInt("RemoveAds", 1);
		run("wait 0.1");
		Assert.False(shows("RemoveAds"));
		Assert.Contains("quit", run("press MainMenu menuEvents Yes"));
		Assert.True(Engine.quit);
	}

	[Fact]
	public void LevelSelectionLocksAboveLevelNo() {
		// With LevelNo 2, buttons up to 3 are open and 4 is locked. btnEvents takes 0-based
		// indexes, so pressing 3 leaves current_level at 2, and pressing 1 selects button 2.
		start("LevelSelection", 2);
		Assert.False(shows("Lock3"));
		Assert.True(shows("Lock4") && shows("Selected3") && !shows("Selected2"));
		run("press LevelSelection btnEvents 3");
		Assert.Equal(2, LevelSelection.current_level);
		run("press LevelSelection btnEvents 1");
		Assert.True(shows("Selected2") && !shows("Selected3"));
		Assert.Contains("scene: newGamePlay", run("press LevelSelection nextBtn", "wait 0.1"));
		Assert.Equal("Pastry Flour", text("Item1"));
		// With LevelNo 10, button 10 starts selected, and Next loads a level whose first item is
		// Elbow Pasta.
		start("LevelSelection", 10);
		Assert.True(shows("Selected10"));
		run("press LevelSelection nextBtn", "wait 0.1");
		Assert.Equal("Elbow Pasta", text("Item1"));
		start("LevelSelection");
		Assert.Contains("scene: MainMenu", run("press LevelSelection backBtn"));
	}

	[Fact]
	public void CarSelectionLocksAboveHalfLevelNo() {
		start("CarSelection", 4);
		Assert.Equal("Level 4", text("CarLabel"));
		Assert.True(shows("Play") && !shows("Lock"));
		// Car labels step 4, 6, 8, then wrap to 1, and Left from 1 wraps back to 8. With LevelNo
		// 4, the Level 6 car shows Lock instead of Play.
		run("press CarSelection btnRight");
		Assert.Equal("Level 6", text("CarLabel"));
		Assert.True(shows("Lock") && !shows("Play"));
		run("press CarSelection btnRight", "press CarSelection btnRight");
		Assert.Equal("Level 1", text("CarLabel"));
		run("press CarSelection btnLeft");
		Assert.Equal("Level 8", text("CarLabel"));
		float x = Camera.main.transform.position.x;
		run("wait 1");
		Assert.True(Camera.main.transform.position.x > x && GameObject.Find("Car5").transform.position.z > 5 && GameObject.Find("Handle").transform.localPosition.x > 0);
		Assert.Contains("scene: Loading", run("press CarSelection btnEvents play"));
		Assert.Equal(4, PlayerPrefs.GetInt("SelectedCar"));
		// With LevelNo 10, the first car shown is the Level 8 one.
		start("CarSelection", 10);
		Assert.Equal("Level 8", text("CarLabel"));
		Assert.Contains("scene: MainMenu", run("press CarSelection btnEvents back"));
	}

	[Fact]
	public void LoadingLoadsTheLevel() {
		Assert.Contains("scene: newGamePlay", start("Loading") + run("wait 0.1"));
	}
}
