/*
 * Drives the supermarket level through typed commands, then checks the scene's objects, texts,
 * timers, camera and car inputs. Each test begins with start, which loads newGamePlay with the
 * given LevelNo and current level. run then plays the commands in order and returns what they
 * printed. shopping replays level 1's three rack visits, which later tests need before the counter
 * and exit respond.
 */
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Play {
	/// <summary>
	/// Reads the pause flag on the car's RigidbodyPause, so tests can tell when parking, the
	/// counter or the finish has frozen the car.
	/// </summary>
	static bool paused {
		get { return car.GetComponent<RigidbodyPause>().pause; }
	}

	static T onCamera<T>() {
		return Camera.main.GetComponent<T>();
	}

	[Theory]
	[InlineData(1, 1, "Pastry Flour", 29, "02:00")]
	[InlineData(7, 2, "Elbow Pasta", 10, "03:30")]
	public void LevelStartsWithItsCarListAndTimer(int level, int carIndex, string product, int price, string time) {
		// The same value is passed for both LevelNo and current_level, so level 1 expects the
		// Level2 object and Car2, and level 7 expects Level8 and Car3.
		start("newGamePlay", level, level);
		Assert.True(shows("Level" + (level + 1)));
		Assert.Single(GameObject.FindGameObjectsWithTag("Parking"));
		Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
		Assert.Equal("Car" + (carIndex + 1), car.name);
		Assert.Equal(manager.car_pos[carIndex].transform.position, car.transform.position);
		// The final destination is expected to start on the car's spawn point, so the drive ends
		// where it began.
		Assert.Equal(car.transform.position, manager.final_destination.transform.position);
		Assert.Equal(car.transform, onCamera<VehicleCameraController>().target);
		Assert.Equal(car, manager.mini_map.m_Target);
		Assert.Equal(time, text("Timer"));
		Assert.Equal(product, text("Item1"));
		Assert.Equal(price, manager.temp_price[0]);
		// Objectives stay hidden for the first 1.9 seconds and appear by 2.0, then at 10 seconds
		// they give way to the Girl messenger.
		run("wait 1.9");
		Assert.False(shows("Objectives"));
		run("wait 0.1");
		Assert.Contains(product, text("Objective"));
		run("wait 8");
		Assert.True(!shows("Objectives") && shows("Girl"));
	}

	[Fact]
	public void DrivingControlsReachTheCar() {
		start("newGamePlay");
		VehicleController vc = car.GetComponent<VehicleController>();
		run("press LevelManager carControls race");
		Assert.Equal(1, vc.throttleInput);
		// With the gearbox at 0, the same race press gives a throttle of -1 instead of 1.
		manager.gearbox.value = 0;
		run("press LevelManager carControls race");
		Assert.Equal(-1, vc.throttleInput);
		run("press LevelManager carControls race_release", "press LevelManager carControls brake");
		Assert.Equal(0, vc.throttleInput);
		Assert.Equal(1, vc.brakeInput);
		run("press LevelManager carControls brake_input");
		Assert.Equal(0, vc.brakeInput);
		// A wheel angle of 100 is expected to reach the controller as a steer input of 0.5 after
		// one 0.1 second step.
		GameObject.Find("Steering").GetComponent<SteeringWheel>().angle = 100;
		run("wait 0.1");
		Assert.Equal(0.5f, vc.steerInput);
	}

	[Fact]
	public void StoppedCarParksAtTheRack() {
		start("newGamePlay");
		// Driving through and backing away, then waiting, must leave the car free with no rack
		// controls showing.
		run("drive Rack1 1", "drive Rack1 -1.5", "wait 3");
		Assert.False(paused || shows("RackControls"));
		run("drive Rack1 0.5");
		Assert.True(paused && !shows("Pause") && !shows("Rack1") && shows("Rack2"));
		// GetComponentsInChildren includes the mini map's own Transform, so subtracting 1 counts
		// only its 3 child markers.
		Assert.Equal(3, manager.mini_map.gameObject.GetComponentsInChildren<Transform>().Length - 1);
		Assert.True(onCamera<CamChange>().enabled && !onCamera<VehicleCameraController>().enabled);
		Assert.Contains("animation: DriverSeat LookLeft", run("wait 3"));
		Assert.True(shows("RackControls") && shows("Hud") && manager.GetComponent<TestingOnClick>().enabled);
	}

	[Fact]
	public void PicksGoIntoTheCart() {
		start("newGamePlay");
		run("drive Rack1", "wait 3");
		// Banana is not on level 1's list, so picking it plays the wrong sound and hides the rack
		// controls until wrongSelectionDone.
		Assert.Contains("sound: wrong", run("pick Banana"));
		Assert.True(shows("WrongPick") && !shows("RackControls"));
		run("press LevelManager wrongSelectionDone");
		Assert.True(shows("RackControls") && shows("Hud"));
		Assert.Contains("sound: item", run("pick Mangoes"));
		Assert.True(shows("Cart") && shows("Hud") && shows("CartSlot1") && !shows("CartSlot2"));
		// The first correct pick fills slot 1 with name, quantity 1 and price 25. A second pick of
		// the same item opens Duplicate instead of adding a slot.
		Assert.Equal(new[] { "Mangoes", "1", "25" }, new[] { text("CartName1"), text("Quantity1"), text("Price1") });
		Assert.Equal("CartIcons/Mangoes", GameObject.Find("CartIcon1").GetComponent<Image>().overrideSprite.name);
		run("pick Mangoes");
		Assert.True(shows("Duplicate") && !shows("Cart"));
		run("press LevelManager rackButtons up", "wait 1");
		// The up button is expected to advance the RackMove clip, and down to set its time back to
		// 0.
		Assert.True(manager.rack_anim["RackMove"].time > 0);
		run("press LevelManager rackButtons down");
		Assert.Equal(0, manager.rack_anim["RackMove"].time);
	}

	[Fact]
	public void CartDoneReleasesTheCar() {
		start("newGamePlay");
		// shopping[..3] stops after picking Mangoes, so cartDone is pressed here by hand.
		// shopping[4..] then resumes with the Rack2 and Rack3 visits.
		run(shopping[..3]);
		Assert.Contains("animation: DriverSeat LookStraight", run("press LevelManager cartDone"));
		// A fill of 1 on Tick1 marks the first list item as bought.
		Assert.Equal(1, GameObject.Find("Tick1").GetComponent<Image>().fillAmount);
		Assert.True(shows("DriveControls") && !shows("Cart") && !paused && !shows("ExitPoint"));
		Assert.True(onCamera<VehicleCameraController>().enabled && !onCamera<CamChange>().enabled);
		run(shopping[4..]);
		// The exit point appears and the barrier goes only after all three racks are done.
		Assert.True(shows("ExitPoint") && !shows("ExitBarrier"));
	}

	[Fact]
	public void ExitGateTurnsOnceInEveryLevel() {
		start("newGamePlay");
		// The loop covers levels 0 and 1. Each pass expects the same bar rotation, and Next is
		// expected to raise current_level to 1 and then 2.
		for (int level = 1; level <= 2; level++) {
			run("drive ExitGate 5", "wait 1");
			Assert.Equal(Quaternion.Euler(0, 326.7945f, 0), GameObject.Find("Bar").transform.localRotation);
			run("press LevelManager uiButtonEvents Next", "wait 0.1");
			Assert.Equal(level, LevelSelection.current_level);
		}
	}

	[Theory]
	[InlineData(0, 1)]
	[InlineData(3, 3)]
	public void CounterShowsTheBillAndOpensTheWayOut(int levelNo, int raised) {
		// Starting at LevelNo 0 on level 0, finishing raises LevelNo to 1. Starting at LevelNo 3,
		// it stays 3.
		start("newGamePlay", levelNo);
		run(shopping);
		run("drive ExitPoint 1");
		Assert.False(paused);
		run("drive ExitPoint 0.5");
		Assert.True(paused && onCamera<CamChangeForCounter>().enabled && !onCamera<VehicleCameraController>().enabled);
		// The counter animation starts within 3 seconds. The bill is read 5.2 seconds later and is
		// hidden again after 1.5 more.
		Assert.Contains("animation: Counter CounterMove", run("wait 3"));
		Assert.True(shows("Hud") && !shows("DriveControls") && !shows("Bill"));
		run("wait 5.2");
		// The total 77 is 25 + 30 + 22, the prices of the three picked items.
		Assert.Equal(new[] { "Mangoes", "25", "Chocalate Cookies", "30", "Black Honey", "22", "77" },
			new[] { text("BillItem1"), text("BillPrice1"), text("BillItem2"), text("BillPrice2"), text("BillItem3"), text("BillPrice3"), text("Total") });
		Assert.Equal(raised, PlayerPrefs.GetInt("LevelNo"));
		Assert.True(!paused && shows("FinalDestination") && !shows("ExitPoint") && !shows("Item[Button](Clone)"));
		run("wait 1.5");
		Assert.True(shows("Hud") && shows("DriveControls") && !shows("Bill"));
	}

	[Theory]
	[InlineData(8, "LevelComplete")]
	[InlineData(9, "LastLevel")]
	public void FinalDestinationEndsTheLevel(int level, string screen) {
		// LevelNo is 9 in both cases. Current level 8 expects LevelComplete and level 9 expects
		// LastLevel.
		start("newGamePlay", 9, level);
		// The final destination is switched on by hand so the test need not shop and pay first.
		manager.final_destination.SetActive(true);
		run("drive FinalDestination 1");
		Assert.False(shows(screen));
		Assert.Contains("sound: complete", run("drive FinalDestination"));
		Assert.True(shows(screen) && !shows("Hud") && !shows("CarAudio") && paused);
		float left = manager.level_time;
		run("wait 1");
		// level_time is expected not to change while the finish screen shows, so the timer has
		// stopped.
		Assert.Equal(left, manager.level_time);
	}

	[Fact]
	public void TimerEndsInTheVideoOfferOrTheFailScreen() {
		start("newGamePlay");
		Assert.Equal("02:00", text("Timer"));
		run("wait 0.4");
		// 0.4 seconds into 02:00 the display reads 01:59, so partial seconds do not round back up.
		Assert.Equal("01:59", text("Timer"));
		run("drive Rack1", "wait 3");
		// The 3 seconds at the rack plus 118 more pass the 120 second limit, so the fail sound
		// must play there too.
		Assert.Contains("sound: fail", run("wait 118"));
		Assert.True(shows("WatchVideo") && !shows("RackControls") && !manager.GetComponent<TestingOnClick>().enabled);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Parking"));
		Assert.True(onCamera<VehicleCameraController>().enabled && !onCamera<CamChange>().enabled);
		start("newGamePlay");
		// When videoLoadedOrNot reports false, running out of time shows an interstitial and
		// LevelFailed instead of the video offer.
		run("wait 1", "press LevelManager videoLoadedOrNot false");
		Assert.Contains("ad: interstitial interstitial-end", run("wait 120"));
		Assert.True(shows("LevelFailed") && !shows("WatchVideo"));
	}

	[Fact]
	public void RewardedVideoGivesThirtySeconds() {
		start("newGamePlay");
		run("wait 121", "press LevelManager RewardedVideo Cancel");
		Assert.True(shows("LevelFailed"));
		Assert.Contains("ad: rewarded video", run("press LevelManager RewardedVideo Watch"));
		// A watched rewarded video hides the fail screen and returns more than 29 seconds to
		// level_time.
		Assert.True(shows("DriveControls") && !shows("LevelFailed") && manager.level_time > 29);
		run("press LevelManager videoFailed");
		Assert.True(shows("LevelFailed"));
		// After gameReward, with no video loaded, Watch is expected to leave the fail screen up.
		run("press LevelManager gameReward", "press LevelManager videoLoadedOrNot false", "press LevelManager RewardedVideo Watch");
		Assert.True(shows("LevelFailed"));
		start("newGamePlay");
		// When time runs out while parked at a rack and the video is watched, picking must still
		// reach the cart with the car paused.
		run("drive Rack1", "wait 121", "press LevelManager RewardedVideo Watch", "wait 3", "pick Mangoes");
		Assert.True(shows("Cart") && shows("Bay") && paused && manager.calculation_start);
	}

	[Fact]
	public void GirlSpeaksEveryThirtySecondsForTheTimeLeft() {
		start("newGamePlay");
		Animator girl = manager.msg_text.GetComponent<Animator>();
		// The girl's message is expected at 30.1 s, 60.6 s and 91.1 s, each for the time then
		// left. It is hidden again 5 seconds after the first.
		Assert.Contains("sound: message", run("wait 30.1"));
		Assert.True(girl.GetBool("is_On"));
		Assert.Equal("Plenty of time: shop calmly!", text("Message"));
		run("wait 5");
		Assert.False(girl.GetBool("is_On"));
		run("wait 25.5");
		Assert.Equal("Half the time is gone: hurry up!", text("Message"));
		run("wait 30.5");
		Assert.Equal("Time is nearly up: pay and park!", text("Message"));
	}

	[Fact]
	public void GameButtons() {
		start("newGamePlay");
		run("press LevelManager uiButtonEvents Pause");
		AudioSource audio = GameObject.Find("CarAudio").GetComponent<AudioSource>();
		// Pause is expected to set timeScale to 0 and mute the car audio, and Resume to undo both.
		Assert.True(shows("PauseMenu") && Time.timeScale == 0 && audio.mute);
		run("press LevelManager uiButtonEvents Resume");
		Assert.True(shows("DriveControls") && Time.timeScale == 1 && !audio.mute);
		run("drive Rack1", "wait 3", "press LevelManager uiButtonEvents Pause", "press LevelManager uiButtonEvents Resume");
		// Resuming at a rack must bring back the rack controls, not the driving controls.
		Assert.True(shows("RackControls"));
		Assert.Contains("scene: newGamePlay", run("press LevelManager uiButtonEvents Restart", "wait 0.1"));
		Assert.Contains("scene: MainMenu", run("press LevelManager uiButtonEvents MainMenu"));
		// From level 3, Next is expected to load the next level, whose second item is Coffee.
		start("newGamePlay", 3, 3);
		run("press LevelManager uiButtonEvents Next", "wait 0.1");
		Assert.Equal("Coffee", text("Item2"));
	}

	[Fact]
	public void StoreLinksOpenTheGamesPages() {
		start("newGamePlay");
		string opened = run("press LevelManager RateUs", "press LevelManager lastLevelScreen Market", "press LevelManager lastLevelScreen Garbage", "press LevelManager lastLevelScreen Car");
		foreach (string game in new[] { "supermarket", "gameone", "gametwo", "gamethree" }) {
			// The trailing newline keeps each id from matching as a prefix of a longer id.
			Assert.Contains("open: https://play.google.com/store/apps/details?id=com.example." + game + "\n", opened);
		}
	}

	[Fact]
	public void MarketDoorsOpenAndCloseBehindTheCar() {
		start("newGamePlay");
		string opened = run("drive MarketEntrance 5");
		Assert.Contains("animation: Door1 DoorOpen", opened);
		Assert.Contains("animation: Door2 DoorOpen", opened);
		// Door2 must not close within 2.8 seconds of the drive, but must close by 3.1.
		Assert.DoesNotContain("DoorClose", run("wait 2.8"));
		Assert.Contains("animation: Door2 DoorClose", run("wait 0.3"));
	}

	[Fact]
	public void PanelsPopInAndTheDriverLooksLeft() {
		start("newGamePlay");
		run("press LevelManager uiButtonEvents Pause");
		Transform menu = GameObject.Find("PauseMenu").transform;
		// Right after opening, the pause menu is expected to be small, above 0 and below 0.2. By 3
		// seconds it has grown past 0.9.
		Assert.True(menu.localScale.x > 0 && menu.localScale.x < 0.2f);
		run("wait 3");
		Assert.True(menu.localScale.x > 0.9f);
		run("press LevelManager uiButtonEvents Resume", "drive Rack1", "wait 2.8");
		// The look-left flag is expected to be set at 2.8 seconds after driving to the rack and
		// cleared by 3.3.
		Assert.True(onCamera<CamChange>().is_animate_left);
		run("wait 0.5");
		Assert.False(onCamera<CamChange>().is_animate_left);
	}
}
