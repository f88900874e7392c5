// The Unity player's part: loads a scene, runs frames and turns typed commands into button presses,
// drives and taps.
using System;
using System.Globalization;
using EVP;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	public static void Main(string[] args) {
		start(args.Length > 0 ? args[0] : "MainMenu");
		string line;
		// Reading stops at end of input, or once Application.Quit has set Engine.quit.
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			run(line);
		}
	}

	public static void start(string scene) {
		Engine.quit = false;
		// LoadLevel only records the scene as pending. The frame below clears the objects, calls
		// this loader to build the scene and wakes its behaviours.
		Engine.loader = Scenes.build;
		Application.LoadLevel(scene);
		Engine.frame(0.1f);
	}

	// Each command ends with one frame of 0.1 s; wait runs its own frames.
	public static void run(string line) {
		// Splits off the command word and keeps the rest whole, so pick can name an object with a
		// space, such as pick Main Camera.
		string[] words = line.Trim().Split(' ', 2);
		string rest = words.Length > 1 ? words[1] : "";
		int frames = 1;
		// Blank lines and # comments return before the frame loop, so they take no time.
		if (words[0] == "" || words[0].StartsWith("#")) {
			return;
		} else if (words[0] == "press") {
			string[] p = rest.Split(' ', 3);
			int n;
			if (p.Length > 2) {
				// A third word that parses as an int is sent as an int, otherwise as the string,
				// so press X M 3 passes the int 3.
				GameObject.Find(p[0]).SendMessage(p[1], int.TryParse(p[2], out n) ? (object)n : p[2]);
			} else {
				GameObject.Find(p[0]).SendMessage(p[1]);
			}
		} else if (words[0] == "wait") {
			// Seconds are turned into 0.1 s frames and rounded: wait 2.5 gives 25 frames, and wait
			// 0 runs none.
			frames = (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) * 10);
		} else if (words[0] == "drive") {
			string[] p = rest.Split(' ');
			GameObject car = GameObject.FindGameObjectWithTag("Player");
			car.transform.position = GameObject.Find(p[0]).transform.position;
			car.GetComponent<VehicleController>().speed = p.Length > 1 ? float.Parse(p[1], CultureInfo.InvariantCulture) : 0;
		} else if (words[0] == "pick") {
			Engine.tap = GameObject.Find(rest).GetComponent<Collider>();
		} else if (words[0] == "show") {
			foreach (Component c in Engine.live()) {
				if (c is Text) {
					Console.WriteLine(c.gameObject.name + ": " + ((Text)c).text);
				} else if (c is Image) {
					Image image = (Image)c;
					Console.WriteLine(c.gameObject.name + ": " + (image.overrideSprite ? image.overrideSprite.name : "-") + " fill " + image.fillAmount.ToString(CultureInfo.InvariantCulture));
				}
			}
		} else {
			Console.WriteLine("commands: press OBJECT METHOD [ARG], wait SECONDS, drive OBJECT [SPEED], pick OBJECT, show");
		}
		for (int i = 0; i < frames; i++) {
			Engine.frame(0.1f);
		}
	}
}
