// The scenes: creates each scene's objects, tags and inspector values as the scene files would.
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	/// <summary>
	/// The object is parented first and positioned after, so x and z are relative to the parent. A
	/// new object starts at the world origin, SetParent keeps that world position, and
	/// localPosition then overwrites it, so Rack2 under a level at the origin ends at world z 200.
	/// A null tag keeps Untagged.
	/// </summary>
	static GameObject make(string name, Transform parent = null, string tag = null, float x = 0, float z = 0) {
		GameObject g = new GameObject(name);
		g.transform.SetParent(parent);
		g.transform.localPosition = new Vector3(x, 0, z);
		g.tag = tag ?? g.tag;
		return g;
	}

	static Text text(string name, Transform parent, string value = "") {
		Text t = make(name, parent).AddComponent<Text>();
		t.text = value;
		return t;
	}

	/// <summary>
	/// Adds a trigger collider of radius 1. Engine.triggers sends it OnTriggerEnter once a
	/// non-trigger collider comes within the sum of both radii, which is 2 with the defaults.
	/// </summary>
	static GameObject trigger(GameObject g) {
		g.AddComponent<Collider>().isTrigger = true;
		return g;
	}

	/// <summary>
	/// The clip name is what Animation.Play() with no argument plays.
	/// </summary>
	static Animation animation(GameObject g, string clip) {
		Animation a = g.AddComponent<Animation>();
		a.clip = clip;
		return a;
	}

	/// <summary>
	/// Engine.frame calls this as its loader after clearing every object, so each call builds its
	/// scene from nothing; any other name leaves the scene empty.
	/// </summary>
	public static void build(string scene) {
		if (scene == "MainMenu") {
			// The MainCamera tag is how Camera.main finds this camera.
			make("Main Camera", null, "MainCamera").AddComponent<Camera>();
			MainMenu menu = make("MainMenu").AddComponent<MainMenu>();
			menu.main_menu = text("Menu", menu.transform, "Play RateUs FeedBack Exit").gameObject;
			menu.exit_dailogue = text("ExitDialogue", menu.transform, "Exit? Yes No").gameObject;
			menu.btn_removeAds = text("RemoveAds", menu.transform, "Remove Ads").gameObject;
			GameObject title = make("Title");
			title.AddComponent<PlayingAnimations>().anim = animation(title, "TitleShow");
		} else if (scene == "LevelSelection") {
			LevelSelection selection = make("LevelSelection").AddComponent<LevelSelection>();
			selection.levels = new GameObject[10];
			selection.selected_levels = new GameObject[10];
			// Ten level entries, each a locked label plus a selected label that starts inactive.
			for (int k = 0; k < 10; k++) {
				selection.levels[k] = text("Lock" + (k + 1), selection.transform, "Level " + (k + 1) + " locked").gameObject;
				selection.selected_levels[k] = text("Selected" + (k + 1), selection.transform, "Level " + (k + 1) + " selected").gameObject;
				selection.selected_levels[k].SetActive(false);
			}
		} else if (scene == "CarSelection") {
			make("Main Camera", null, "MainCamera").AddComponent<Camera>();
			CarSelection selection = make("CarSelection").AddComponent<CarSelection>();
			selection.handle = make("Handle", selection.transform);
			// Five cars at world x 10 to 50, z 5, each paired with a camera point at the same x
			// and z -5.
			selection.Cars = Enumerable.Range(1, 5).Select(k => make("Car" + k, selection.transform, null, 10 * k, 5)).ToArray();
			selection.camPos = Enumerable.Range(1, 5).Select(k => make("CamPos" + k, selection.transform, null, 10 * k, -5)).ToArray();
			selection.play = text("Play", selection.transform, "Play").gameObject;
			selection.lock_image = text("Lock", selection.transform, "Locked").gameObject;
			selection.car_text = text("CarLabel", selection.transform);
		} else if (scene == "Loading") {
			make("Loading").AddComponent<Loading>();
		} else if (scene == "newGamePlay") {
			gamePlay();
		}
	}

	// Each trigger stands apart from the others, so that a drive meets one at a time.
	static void gamePlay() {
		// MoPubAds.requestRewardVideo and showRewardVideo find this object by the LevelManager tag
		// to send it videoLoadedOrNot and gameReward.
		GameObject manager = make("LevelManager", null, "LevelManager");
		GameManager gm = manager.AddComponent<GameManager>();
		ProductNames names = manager.AddComponent<ProductNames>();
		// The click tester is present but disabled, so it gets no Start or Update until something
		// enables it.
		manager.AddComponent<TestingOnClick>().enabled = false;
		for (int l = 1; l <= 10; l++) {
			Transform level = make("Level" + l, manager.transform).transform;
			RackParking previous = null;
			// Each level gets three racks at z 100, 200 and 300, and only the first starts active.
			// previous is set after the chaining step, so Rack1's next_parking is Rack2, Rack2's
			// is Rack3, and Rack3's is never set here.
			for (int r = 1; r <= 3; r++) {
				GameObject rack = trigger(make("Rack" + r, level, null, 0, 100 * r));
				make("Bay", rack.transform, "Parking");
				if (previous) {
					previous.next_parking = rack;
					rack.SetActive(false);
				}
				previous = rack.AddComponent<RackParking>();
			}
		}

		// The main camera carries the sound player and both camera-change behaviours, which start
		// disabled with speed 0.1.
		GameObject cam = make("Main Camera", null, "MainCamera", 0, -20);
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		GamePlaySounds sounds = cam.AddComponent<GamePlaySounds>();
		sounds.game_complete = new AudioClip { name = "complete" };
		sounds.game_fail = new AudioClip { name = "fail" };
		sounds.item_pick = new AudioClip { name = "item" };
		sounds.wrong_pick = new AudioClip { name = "wrong" };
		sounds.msg = new AudioClip { name = "message" };
		cam.AddComponent<VehicleCameraController>();
		CamChange change = cam.AddComponent<CamChange>();
		change.enabled = false;
		change.speed = 0.1f;
		CamChangeForCounter counterCam = cam.AddComponent<CamChangeForCounter>();
		counterCam.enabled = false;
		counterCam.speed = 0.1f;
		counterCam.level_manager = gm;

		// Five cars, all at the world origin and tagged Player, so drive moves whichever one
		// FindGameObjectWithTag returns first: Car1 while it is active.
		gm.cars = new GameObject[5];
		for (int c = 0; c < 5; c++) {
			GameObject car = gm.cars[c] = make("Car" + (c + 1), null, "Player");
			car.AddComponent<VehicleController>();
			car.AddComponent<RigidbodyPause>();
			make("Test1", car.transform, "Test1").AddComponent<Collider>();
			make("Body", car.transform, "PlayerCollider").AddComponent<Collider>();
			make("CarAudio", car.transform, "CarAudio").AddComponent<AudioSource>();
			GameObject seat = make("DriverSeat", car.transform);
			// Indexing the Animation creates the LookLeft state. Once it is played, after 3 s (30
			// frames of 0.1 s) its end event sends Complete to the seat's components, such as
			// LookLeftComp.
			AnimationState lookLeft = seat.AddComponent<Animation>()["LookLeft"];
			lookLeft.length = 3f;
			lookLeft.endEvent = "Complete";
			seat.AddComponent<LookLeftComp>();
			make("Driver", seat.transform, "Driver");
			make("CarPoint", car.transform, "CarPoint");
		}
		gm.car_pos = new GameObject[5];
		// Five positions under the holder at world z -100 and x 0, 10, 20, 30 and 40.
		gm.car_pos_main = make("CarPositions", null, null, 0, -100);
		for (int c = 0; c < 5; c++) {
			make("CarPosition" + (c + 1), gm.car_pos_main.transform, null, 10 * c);
		}

		// The final destination and the exit point are triggers that start inactive; the counter
		// event behaviour below holds both references.
		gm.final_destination = trigger(make("FinalDestination"));
		gm.final_destination.AddComponent<FinalDestination>();
		gm.final_destination.SetActive(false);
		gm.exit_bar = make("ExitBarrier", null, null, 100, 180);
		gm.exit_piont = trigger(make("ExitPoint", null, null, 100, 100));
		gm.exit_piont.AddComponent<ExitPoint>();
		gm.exit_piont.SetActive(false);
		// The counter and its camera point share x 100, z 150, between the exit point at z 100 and
		// the barrier at z 180.
		GameObject counter = make("Counter", null, null, 100, 150);
		counterCam.counter_anim = animation(counter, "CounterMove");
		counterCam.counter_anim_event = counter.AddComponent<CounterAnimationEvent>();
		counterCam.counter_anim_event.enabled = false;
		counterCam.counter_anim_event.exit_point = gm.exit_piont;
		counterCam.counter_anim_event.final_destination = gm.final_destination;
		// The exit point, exit gate and market entrance lie on the line x 100, at z 100, 200 and
		// 300. With a reach of 2, a car placed on one meets only that one.
		GameObject gate = trigger(make("ExitGate", null, null, 100, 200));
		gate.AddComponent<ExitBar>().bar = make("Bar", gate.transform);
		GameObject entrance = trigger(make("MarketEntrance", null, null, 100, 300));
		entrance.AddComponent<MarketEnterTrigger>().anim = new Animation[] { make("Door1", entrance.transform).AddComponent<Animation>(), make("Door2", entrance.transform).AddComponent<Animation>() };
		// Products hang under a rack at x -100. Each distinct prefix before the first underscore
		// becomes one item, so Soap_1 and Soap_2 would give a single Soap item. Each item has a
		// ProductID holding that prefix and a non-trigger collider that pick can tap.
		GameObject rack_products = make("Rack", null, null, -100, 0);
		gm.rack_anim = animation(rack_products, "RackMove");
		foreach (string product in names.product_names.Cast<string>().Select(n => n.Split('_')[0]).Distinct()) {
			GameObject item = make(product, rack_products.transform);
			item.AddComponent<ProductID>().product_id = product;
			item.AddComponent<Collider>();
		}
		make("RackCamPoint", null, "RackCamPoint", 0, 50);
		counterCam.rack_point = make("CounterCamPoint", null, null, 100, 150);
		make("Steering", null, "Steering").AddComponent<SteeringWheel>();
		gm.gearbox = make("Gearbox").AddComponent<Slider>();
		gm.gearbox.value = 1;
		gm.mini_map = make("MiniMap").AddComponent<bl_MiniMap>();
		for (int k = 0; k < 4; k++) {
			make("Item[Button](Clone)", gm.mini_map.transform);
		}

		// Thirteen panels, each a RectTransform object whose Text shows its own name. PanelsAnim
		// goes on every panel from PauseMenu onward except Panel7. Index 0 is the HUD, 4 the bill,
		// 5 level complete and 8 the cart, as used below.
		string[] panels = { "Hud", "DriveControls", "RackControls", "PauseMenu", "Bill", "LevelComplete", "LevelFailed", "Panel7", "Cart", "WrongPick", "Duplicate", "WatchVideo", "LastLevel" };
		gm.panels = new GameObject[panels.Length];
		for (int k = 0; k < panels.Length; k++) {
			gm.panels[k] = new GameObject(panels[k], typeof(RectTransform));
			gm.panels[k].AddComponent<Text>().text = panels[k];
			if (k >= 3 && k != 7) {
				gm.panels[k].AddComponent<PanelsAnim>();
			}
		}
		Transform hud = gm.panels[0].transform, bill = gm.panels[4].transform;
		gm.checklist_text = new Text[3];
		gm.tick = new Image[3];
		gm.bill_product_text = new Text[3];
		gm.bill_pirce_text = new Text[3];
		gm.cart_panel = new GameObject[3];
		gm.cart_product_icons = new GameObject[3];
		gm.cart_product_name = new Text[3];
		gm.quantity = new Text[3];
		gm.price = new Text[3];
		gm.selected_product = new string[3];
		// Three slots each for the checklist, ticks, bill rows and cart rows. Ticks start at fill
		// 0, so show prints fill 0 until a tick is filled.
		for (int k = 0; k < 3; k++) {
			string n = (k + 1).ToString();
			gm.checklist_text[k] = text("Item" + n, hud);
			gm.tick[k] = make("Tick" + n, hud).AddComponent<Image>();
			gm.tick[k].fillAmount = 0;
			gm.bill_product_text[k] = text("BillItem" + n, bill);
			gm.bill_pirce_text[k] = text("BillPrice" + n, bill);
			gm.cart_panel[k] = make("CartSlot" + n, gm.panels[8].transform);
			gm.cart_product_icons[k] = make("CartIcon" + n, gm.cart_panel[k].transform);
			gm.cart_product_icons[k].AddComponent<Image>();
			gm.cart_product_name[k] = text("CartName" + n, gm.cart_panel[k].transform);
			gm.quantity[k] = text("Quantity" + n, gm.cart_panel[k].transform);
			gm.price[k] = text("Price" + n, gm.cart_panel[k].transform);
		}
		gm.level_time_show = text("Timer", hud);
		gm.pause_btn = make("Pause", hud);
		gm.total_sum = text("Total", bill);
		gm.level_complete_text = text("CompleteTime", gm.panels[5].transform);
		// The objective boards and the message girl are built with their children and then
		// deactivated.
		gm.objective_dailouge = make("Objectives");
		make("Board1", gm.objective_dailouge.transform).AddComponent<Animator>();
		make("Board2", gm.objective_dailouge.transform).AddComponent<Animator>();
		gm.objective_text = text("Objective", gm.objective_dailouge.transform);
		gm.objective_dailouge.SetActive(false);
		gm.msg_girl = make("Girl");
		gm.msg_text = text("Message", gm.msg_girl.transform);
		gm.msg_text.gameObject.AddComponent<Animator>();
		gm.msg_girl.SetActive(false);

		// Time limits in seconds per level, rising by 30 every two levels from 120 to 240.
		gm.level_timer = new float[] { 120, 120, 150, 150, 180, 180, 210, 210, 240, 240 };
		// One objective per level index, 0 to 9, built from the prefixes of that level's products:
		// a level with Soap_1 and Rice_2 would read Buy Soap, Rice.
		gm.objectives = Enumerable.Range(0, 10).Select(l => "Buy " + string.Join(", ", names.levelProduct(l).Select(p => p.Split('_')[0]))).ToArray();
		gm.start_msgs = new string[] { "Plenty of time: shop calmly!" };
		gm.mid_msgs = new string[] { "Half the time is gone: hurry up!" };
		gm.last_msgs = new string[] { "Time is nearly up: pay and park!" };
	}
}
