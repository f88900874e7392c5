using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads a scene through the example's loader and types the example's commands.
public class Play {
	StringWriter output = new StringWriter();

	protected string start(string scene, int levelNo = 0, int level = 0) {
		Console.SetOut(output);
		PlayerPrefs.SetInt("LevelNo", levelNo);
		PlayerPrefs.SetInt("RemoveAds", 0);
		LevelSelection.current_level = level;
		Time.timeScale = 1;
		Program.start(scene);
		return run();
	}

	// What the commands printed.
	protected string run(params string[] commands) {
		foreach (string command in commands) {
			Program.run(command);
		}
		string printed = output.ToString();
		output.GetStringBuilder().Clear();
		return printed;
	}

	protected static bool shows(string name) {
		return GameObject.Find(name) != null;
	}

	protected static string text(string name) {
		return GameObject.Find(name).GetComponent<Text>().text;
	}

	protected static GameManager manager {
		get { return GameObject.Find("LevelManager").GetComponent<GameManager>(); }
	}

	protected static GameObject car {
		get { return GameObject.FindGameObjectWithTag("Player"); }
	}

	// Parks at the three racks of level 1 and picks its list.
	protected static readonly string[] shopping = {
		"drive Rack1", "wait 3", "pick Mangoes", "press LevelManager cartDone",
		"drive Rack2", "wait 3", "pick Chocalate Cookies", "press LevelManager cartDone",
		"drive Rack3", "wait 3", "pick Black Honey", "press LevelManager cartDone" };
}
