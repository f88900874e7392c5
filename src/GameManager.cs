/*
 * Runs one shopping-and-driving level. Awake shows the current level's child and prepares ads.
 * Start picks the car, products, prices, objective and timer for LevelSelection.current_level.
 * Update feeds the steering wheel into the vehicle, counts the level timer down and rotates hint
 * messages. UI buttons, parking and destination triggers and reward-video callbacks drive the rest
 * through public methods, and the panels array is switched only through activatingPanels. count is
 * the shared cart slot: compareProducts fills slot count, cartDone advances it, and the exit opens
 * after the third item.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using EVP;

public class GameManager : MonoBehaviour {
	/// <summary>
	/// Player vehicle, looked up in Start after CarSelection; Update writes steering into it every
	/// frame.
	/// </summary>
	public EVP.VehicleController vc;
	public SteeringWheel steer_wheel;
	public Slider gearbox;
	private TestingOnClick test_onClick;
	public GameObject[] panels;
	public Animation rack_anim;
	public Text[] checklist_text;
	public string[] levels = new string[3];
	public string[] temp;
	public GameObject[] cart_product_icons;
	public Text[] cart_product_name;
	public Text[] quantity;
	public Text[] price;
	/// <summary>
	/// Prices of the level's three products, index-aligned with levels and checklist_text, used for
	/// the cart and the bill.
	/// </summary>
	public int[] temp_price = new int[3]; 
	public string[] selected_product;
	/// <summary>
	/// Index of the cart slot being filled, 0 to 2; reaching 3 in cartDone opens the exit.
	/// </summary>
	public int count;
	public GameObject[] cart_panel;
	public bool is_gamecomplete;
	public Image[] tick;
	public Text[] bill_product_text;
	public Text[] bill_pirce_text;
	public Text total_sum;
	/// <summary>
	/// Seconds left, counting down in Update until the destination is reached or it hits zero.
	/// </summary>
	public float level_time;
	public bool is_gameFail;
	public Text level_time_show;
	public Transform[] level_no;
	public Text level_complete_text;
	public GameObject pause_btn;
	public GameObject rack_panel;
	public GameObject check_list_panel;
	public GameObject exit_bar;
	public GameObject exit_piont;
	public string[] objectives;
	public Text objective_text;
	public GameObject[] car_pos;
	public GameObject car_pos_main;
	public GameObject final_destination;
	public bool is_objective;
	public GameObject objective_dailouge;

	public GameObject msg_girl;
	/// <summary>
	/// Enables the periodic hint messages. It is set after the objective dialogue closes or a
	/// reward is granted, and cleared on failure.
	/// </summary>
	public bool calculation_start;
	/// <summary>
	/// Countdown in seconds to the next hint; showMsgs resets it to 30. It keeps falling while
	/// calculation_start is false, so the first hint can appear as soon as hints are enabled.
	/// </summary>
	public float temp_time = 30f;
	public bool is_destination;
	public bool is_video_loaded;
	public float[] level_timer;
	public Sprite my_sprite;
	/// <summary>
	/// Whether the rack camera was active when time ran out, so gameReward can restore the same
	/// view.
	/// </summary>
	private bool is_rack_view;
	/// <summary>
	/// Filled only in Update's time-out branch; gameReward reactivates these, so it expects a
	/// failure to have happened first.
	/// </summary>
	private GameObject[] parking_objects;

	public GameObject[] cars;
	public bl_MiniMap mini_map;
    public string[] start_msgs;
    public string[] mid_msgs;
    public string[] last_msgs;
	public Text msg_text;

	/// <summary>
	/// Expects at least ten children on this object. Child i stays active only when i equals the
	/// current level; for example, level 3 keeps child 3 and hides the other nine. Also hides the
	/// banner and preloads the end-of-game interstitial and a reward video.
	/// </summary>
	void Awake () {
		is_destination = false;
		calculation_start = false;
		is_objective = false;
		MoPubAds.hideBanner ();
		MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
		MoPubAds.initializeRewardVideo (MoPubAds._HeyZappVideoRewardId);
		MoPubAds.requestRewardVideo (MoPubAds._HeyZappVideoRewardId);
		level_no = new Transform[10];
		for(int i =0;i < 10;i++){
			level_no[i] = transform.GetChild(i);
			if(i == LevelSelection.current_level){
				level_no[i].gameObject.SetActive(true);
			}else{
				level_no[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Grants 30 more seconds after a reward video. It clears the failure, re-enables hints and the
	/// parking objects hidden at time-out, and restores the camera and pause state saved in
	/// is_rack_view. It then shows panel 2 with the rack camera or panel 1 with the driving camera.
	/// </summary>
	public void gameReward(){
		level_time = 30;
		is_gameFail = false;
		calculation_start = true;
		foreach (GameObject i in parking_objects) {
			i.SetActive (true);
		}
		GameObject.FindGameObjectWithTag ("Player").GetComponent<RigidbodyPause> ().pause = is_rack_view;
		Camera.main.GetComponent<EVP.VehicleCameraController> ().enabled = !is_rack_view;
		Camera.main.GetComponent<CamChange> ().enabled = is_rack_view;
		enableRackCLick (is_rack_view);
		if(Camera.main.GetComponent<CamChange>().enabled){
			activatingPanels(0,2);
		}else{
			activatingPanels(0,1);
		}
	}

	/// <summary>
	/// Update and RewardedVideo read this flag to choose between the reward screen and the fail
	/// panel.
	/// </summary>
	public void videoLoadedOrNot(bool val){
		is_video_loaded = val;
	}

	public void videoFailed(){
		activatingPanels (6);
	}

	// Use this for initialization
	void Start () {
		levelTime (LevelSelection.current_level); 
		is_gameFail = false;
		count = 0;
		setObjectives(LevelSelection.current_level);
		activatingPanels (0,1);
		// Spawn points come from car_pos_main's children and must be filled before CarSelection
		// reads them.
		for(int k = 0;k < car_pos.Length ;k++){
			car_pos[k] = car_pos_main.transform.GetChild(k).gameObject;
		}
		// CarIndex maps levels 5-9 back onto cars 0-4, so two levels share each car and spawn.
		CarSelection (CarIndex(LevelSelection.current_level));
		// Looked up after CarSelection because only the chosen car stays active, and tag lookup
		// returns only active objects.
		vc = GameObject.FindGameObjectWithTag ("Player").GetComponent<EVP.VehicleController> ();
		setCamTarget ();
		steer_wheel = GameObject.FindGameObjectWithTag ("Steering").GetComponent<SteeringWheel> ();
		test_onClick = gameObject.GetComponent<TestingOnClick> ();
		levels = (string[])gameObject.GetComponent<ProductNames>().levelProduct(LevelSelection.current_level).Clone();
		// Each entry is 'Label_suffix' and the checklist shows only the label, e.g.
		// 'Mangoes_fruit' shows 'Mangoes'. compareProducts later matches picks against this text.
		for(int l = 0;l < levels.Length ;l++){
			temp = levels[l].Split('_');
			checklist_text[l].text = temp[0];
		}
		temp_price = (int[])gameObject.GetComponent<ProductNames>().levelProductPrice(LevelSelection.current_level).Clone();
		is_video_loaded = false;
		// The objective dialogue appears after 2 s, starts closing 5 s later and is gone 3 s after
		// that; hints start only then.
		StartCoroutine (showObjectivePanel (2f));
		GoogleAnalytics.instance.SendlogForView (GameAnalytics_Views.Game_Play);
	}

	IEnumerator showObjectivePanel(float wait){
		yield return new WaitForSeconds (wait);
		objective_dailouge.SetActive (true);
		StartCoroutine (hideObjectivePanel (5f));
	}

	IEnumerator hideObjectivePanel(float wait){
		yield return new WaitForSeconds (wait);
		objective_dailouge.transform.GetChild (0).GetComponent<Animator> ().SetBool ("is_change", true);
		objective_dailouge.transform.GetChild (1).GetComponent<Animator> ().SetBool ("is_change", true);
		yield return new WaitForSeconds (3f);
		objective_dailouge.SetActive (false);
		msg_girl.SetActive (true);
		calculation_start = true;
	}

	/// <summary>
	/// Maps held UI buttons to vehicle input. 'race' drives forward when the gearbox slider is 1
	/// and backward when it is 0; any other value leaves throttle unchanged. The release names
	/// reset throttle or brake to zero.
	/// </summary>
	public void carControls (string name) {
		if (name == "race") {
			if (gearbox.value == 1){
				vc.throttleInput = 1f;
			}else if (gearbox.value == 0){
				vc.throttleInput = -1f;
			}
		} else if (name == "race_release") {
			vc.throttleInput = 0f;
		} else if (name == "brake") {
			vc.brakeInput = 1f;
		} else if (name == "brake_input") {
			vc.brakeInput = 0f;
		}
	}

	/// <summary>
	/// Copies level_timer[index] into level_time; an index outside the array leaves level_time
	/// unchanged.
	/// </summary>
	public void levelTime(int index){
		for(int k = 0;k < level_timer.Length;k++){
			if(k == index){
				level_time = level_timer[k];
			}
		}
	}

	// Update is called once per frame
	void Update () {
		vc.steerInput = steer_wheel.GetClampedValue ();
		// Example: 75.4 s gives minutes '01' and seconds '15', shown as 01:15.
		string minutes = Mathf.Floor (level_time / 60).ToString ("00");
		string seconds = Mathf.Floor (level_time % 60).ToString ("00");//Use this as a string
		level_time_show.text = string.Format("{0:0}:{1:00}",minutes,seconds);
		// Runs once when time runs out; is_gameFail blocks re-entry and also stops the countdown
		// branch below.
		if (!is_gameFail && level_time <= 0) {
			gameObject.GetComponent<TestingOnClick> ().enabled = false;
			level_time = 0;
			// Offers the reward screen when a video is ready; otherwise shows an interstitial and
			// the fail panel.
			if(is_video_loaded){
				activatingPanels(11); // reward screen
			}else{
				MoPubAds.showAd (MoPubAds._interstitialOnGpEndId);
				activatingPanels (6);
			}
			is_gameFail = true;
			parking_objects = GameObject.FindGameObjectsWithTag ("Parking");
			GameObject.FindGameObjectWithTag ("Player").GetComponent<RigidbodyPause> ().pause = false;
			vc.brakeInput = 1f;
			foreach (GameObject i in parking_objects) {
				i.SetActive (false);
			}
			Camera.main.SendMessage ("gameFail");
			// Remembers which camera was active before forcing the driving camera, for gameReward.
			is_rack_view = Camera.main.GetComponent<CamChange> ().enabled;
			Camera.main.GetComponent<CamChange> ().enabled = false;
			Camera.main.GetComponent<EVP.VehicleCameraController> ().enabled = true;
			calculation_start = false;
		} else if(!is_gameFail && !is_destination){
			level_time -= Time.deltaTime;
			level_complete_text.text = level_time_show.text;
		}
		// Every 30 s while hints are enabled, plays the message sound, slides the message in and
		// picks text for the remaining time; otherwise the hint countdown keeps falling.
		if (calculation_start && temp_time <= 0f){
			Camera.main.GetComponent<GamePlaySounds>().Msg();
			StartCoroutine (MsgShow (0f));
			showMsgs(level_time);
		}else{
			temp_time -= Time.deltaTime;
		}
	}

	public void showPause(bool val){
		pause_btn.SetActive (val);
	}

	void enableRackCLick(bool val){
		test_onClick.enabled = val;
	}

	/// <summary>
	/// Shows panels[val] and hides every other panel; a val outside the array hides them all. The
	/// two- and three-argument forms do the same for more indices.
	/// </summary>
	public void activatingPanels(int val){
		for(int k = 0;k < panels.Length;k++){
			if(k == val){
				panels[k].SetActive (true);
			}else{
				panels[k].SetActive (false);
			}
		}
	}

	public void activatingPanels(int val,int val2){
		for(int k = 0;k < panels.Length;k++){
			if(k == val || k == val2){
				panels[k].SetActive (true);
			}else{
				panels[k].SetActive (false);
			}
		}
	}

	public void activatingPanels(int val,int val2,int val3){
		for(int k = 0;k < panels.Length;k++){
			if (k == val || k == val2 || k == val3) {
				panels [k].SetActive (true);
			} else {
				panels [k].SetActive (false);
			}
		}
	}

	// buttons are "up"and "down"
	public void rackButtons(string name){
		if (name == "up") {
			rack_anim.Play ();
		} else if (name == "down") {
			rack_anim.Stop();
		}
	}

	/// <summary>
	/// Checks a pick against checklist slot count. A name already in that slot opens the duplicate
	/// panel. The expected name fills the slot with quantity 1, its price and an icon from
	/// Resources/CartIcons/&lt;name&gt;, then shows cart panels 0 to count. Anything else plays the
	/// wrong-pick sound and panel.
	/// </summary>
	public void compareProducts(string name){
		if (name == selected_product [count]) {
			activatingPanels(10); // Duplication
		} else if (name == checklist_text [count].text) {
			selected_product [count] = name;
			cart_product_name [count].text = name;
			quantity [count].text = "1";
			price [count].text = temp_price[count].ToString ();
			my_sprite = Resources.Load<Sprite> ("CartIcons/" + name);	
			cart_product_icons [count].GetComponent<Image> ().overrideSprite = my_sprite;
			Camera.main.SendMessage ("itemPick");
			for(int k = 0;k < 3;k ++){
				if(k <= count){
					cart_panel [k].SetActive (true);
				}else{
					cart_panel [k].SetActive (false);
				}
			}
			activatingPanels (0,8);
		} else {
			Camera.main.SendMessage ("wrongPick");
			activatingPanels(9); // Wrong pick
		}
	}

	/// <summary>
	/// When is_gamecomplete is set, fills the bill from the slots and shows the sum (level 2: 10 +
	/// 12 + 20 = 42), then returns to the driving panels after 1.5 s. Otherwise it ticks slot
	/// count, switches back to the driving camera, unpauses the car and advances count; at 3, the
	/// exit bar gives way to the exit point.
	/// </summary>
	public void cartDone(){
		showPause (true);
		if (is_gamecomplete) {
			int sum = 0;
			activatingPanels (4);
			for (int k = 0; k < bill_pirce_text.Length; k++) {
				bill_product_text[k].text = selected_product[k];
				bill_pirce_text [k].text = temp_price [k].ToString ();
				sum += temp_price [k];
			}
			total_sum.text = sum.ToString ();
			// Raises progress only when playing the furthest unlocked level, so replaying an
			// earlier level does not skip ahead.
			if(LevelSelection.current_level >= PlayerPrefs.GetInt("LevelNo")){
				PlayerPrefs.SetInt("LevelNo",PlayerPrefs.GetInt("LevelNo")+1);
			}
			StartCoroutine (Wait ());
		} else {
			tick[count].fillAmount = 1.0f;
			Camera.main.GetComponent<CamChange> ().DriverLook ();
			Camera.main.GetComponent<CamChange> ().enabled = false;
			Camera.main.GetComponent<EVP.VehicleCameraController> ().enabled = true;
			activatingPanels (0, 1);
			count++;
			GameObject.FindGameObjectWithTag ("Player").GetComponent<RigidbodyPause> ().pause = false;
			if (count == 3) {
				exit_bar.SetActive (false);
				exit_piont.SetActive (true);
			}
		}
	}

	/// <summary>
	/// After a wrong pick, returns to the rack view with rack clicks re-enabled.
	/// </summary>
	public void wrongSelectionDone(){
		enableRackCLick (true);	
		activatingPanels (0, 2);
	}

	IEnumerator Wait(){
		yield return new WaitForSeconds (1.5f);
		activatingPanels (0, 1);
	}

	/// <summary>
	/// Scene changes reset Time.timeScale first, because Pause sets it to 0 and that global value
	/// would persist into the next scene. Pause mutes every car audio source and freezes
	/// deltaTime-based timers; Resume undoes both and reopens the panels matching the active
	/// camera. Next advances the level and reloads through the Loading scene.
	/// </summary>
	public void uiButtonEvents(string name){
		if (name == "MainMenu") {
			Time.timeScale = 1;
			MainMenu.is_menu = true;
			Application.LoadLevel ("MainMenu");
		} else if (name == "Restart") {
			Time.timeScale = 1;
			Application.LoadLevel ("Loading");
		} else if (name == "Pause") {
			AudioSource[] audios = GameObject.FindGameObjectWithTag("CarAudio").GetComponentsInChildren<AudioSource>();
			for(int k = 0;k < audios.Length;k++){
				audios[k].mute = true;
			}
			MoPubAds.showAd (MoPubAds._interstitialOnGpEndId);
			Time.timeScale = 0;
			activatingPanels (3);
		} else if (name == "Resume") {
			Time.timeScale = 1;
			AudioSource[] audios = GameObject.FindGameObjectWithTag("CarAudio").GetComponentsInChildren<AudioSource>();
			for(int k = 0;k < audios.Length;k++){
				audios[k].mute = false;
			}
			GameObject.FindGameObjectWithTag("CarAudio").GetComponentInChildren<AudioSource>().mute = false;
			if (Camera.main.GetComponent<CamChange> ().enabled) {
				activatingPanels (0, 2);
			} else {
				activatingPanels (0, 1);
			}
		} else if (name == "Next") {
			LevelSelection.current_level++;
			Application.LoadLevel ("Loading");
		}
	}

	/// <summary>
	/// Declining, or choosing to watch when no video is loaded, goes to the fail panel. Watching
	/// releases the brake set at time-out and starts the video.
	/// </summary>
	public void RewardedVideo(string name){
		if (name == "Cancel") {
			activatingPanels (6);
		}else if(name == "Watch"){
			if(is_video_loaded){
				vc.brakeInput = 0f;
				MoPubAds.showRewardVideo (MoPubAds._HeyZappVideoRewardId);
			}else{
				activatingPanels(6);
			}
		}
	}

	/// <summary>
	/// Activates only cars[index], moves it onto car_pos[index], puts the final destination on that
	/// same spawn and points the mini-map at the car. The car and spawn arrays must be
	/// index-aligned.
	/// </summary>
	public void CarSelection(int index){
		for(int k = 0;k < cars.Length ;k++){
			if(index == k){
				cars[k].SetActive(true);
				cars[k].transform.position = car_pos[k].transform.position;
				cars[k].transform.rotation = car_pos[k].transform.rotation;
				final_destination.transform.position = car_pos[k].transform.position;
				final_destination.transform.rotation = Quaternion.Euler(new Vector3(0,car_pos[k].transform.localRotation.y+90,0));
				mini_map.m_Target = cars[k];
			}else{
				cars[k].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Levels 5 and up reuse cars by subtracting 5, e.g. level 7 uses car 2; lower levels map to
	/// themselves.
	/// </summary>
	public int CarIndex(int val){
		if (val >= 5) {
			val = val - 5;
		}
		return val;
	}

	public void setCamTarget(){
		Camera.main.GetComponent<EVP.VehicleCameraController> ().target = GameObject.FindGameObjectWithTag ("Player").transform;
	}

	/// <summary>
	/// Ends with the objective text set to objectives[level_no].
	/// </summary>
	public void setObjectives(int level_no){
		for(int k = 0;k <= level_no;k++){
			if(k == level_no){
				objective_text.text = objectives[k];
			}
		}
	}

	/// <summary>
	/// Picks a hint list by which third of the level's full time remains. With a 180 s timer, 150 s
	/// left picks start_msgs, 90 s picks mid_msgs and 30 s picks last_msgs; exactly 60 or 120 falls
	/// to mid_msgs. It then resets the hint countdown and hides the message after 5 s.
	/// </summary>
	public void showMsgs(float time){
		if(time >= (level_timer[LevelSelection.current_level] / 3) && time <= (level_timer[LevelSelection.current_level] / 3) * 2){
			msg_text.text = mid_msgs[UnityEngine.Random.Range(0,mid_msgs.Length)];
		}else if((level_timer[LevelSelection.current_level] / 3) * 2 <= time){
			msg_text.text = start_msgs[UnityEngine.Random.Range(0,start_msgs.Length)];
		}else if(time <= level_timer[LevelSelection.current_level] / 3){
			msg_text.text = last_msgs[UnityEngine.Random.Range(0,last_msgs.Length)];
		}
		temp_time = 30f;
		StartCoroutine (MsgHide (5f));
	}

	IEnumerator MsgShow(float wait){
		yield return new WaitForSeconds (wait);
		msg_girl.transform.GetChild (0).GetComponent<Animator>().SetBool("is_On",true);
	}

	IEnumerator MsgHide(float wait){
		yield return new WaitForSeconds (wait);
		msg_girl.transform.GetChild (0).GetComponent<Animator>().SetBool("is_On",false);
	}

	public void RateUs(){
		AGameUtils.rateUsLink ();
	}

	/// <summary>
	/// Opens the store page matching the button name; other names do nothing.
	/// </summary>
	public void lastLevelScreen(string name){
		if (name == "Market") {
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.gameone");
		}else if(name == "Garbage"){
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.gametwo");
		}else if(name == "Car"){
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.gamethree");
		}
	}
}
