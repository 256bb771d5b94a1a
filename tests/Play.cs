using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example's host with some saved preferences, loads a scene and types commands.
static class Play {
	static StringWriter log;

	public static void Start(string scene, params (string key, int value)[] prefs) {
		Console.SetOut(log = new StringWriter());
		Program.Start("MenuPage", null);
		foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
		Do("load " + scene, "wait 0.04");
	}

	// A level with the tutorial done and its task pop-up closed.
	public static void Level(int level, params (string key, int value)[] prefs) {
		Start("Level" + level, prefs.Append(("tutorialIndex", 1)).ToArray());
		Do("wait 0.6", "click TaskClose");
	}

	public static void Do(params string[] commands) {
		foreach (var command in commands) Program.Do(command);
	}

	public static string Scene => Application.loadedLevelName;
	public static string Said => log.ToString();
	public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);
	public static T Get<T>(string name) => Find(name).GetComponent<T>();
}
