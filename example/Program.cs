// The host's part of the example: it starts the game as the first scene would, runs frames of
// 1/30 s and turns the typed commands (one a line) into input and the shark's contacts.
using System;
using System.IO;
using UnityEngine;

public static class Program {

	/// <summary>
	/// One frame advances Time by this much, scaled by Time.timeScale, so "wait 1" runs
	/// Math.Round(1 / (1/30)) = 30 frames and "wait 0.01" rounds to 0 frames.
	/// </summary>
	const float Step = 1f / 30f;
	/// <summary>
	/// The scene name last printed; Frames prints "== scene" only when the loaded name differs from
	/// it, and Start clears it so the first scene is always printed.
	/// </summary>
	static string shownScene;

	static void Main(string[] args) {
		Start(args.Length > 0 ? args[0] : "LevelSelection", "PlayerPrefs.txt");
		string line;
		while ((line = Console.ReadLine()) != null) Do(line);
	}

	public static void Start(string firstScene, string prefsFile) {
		// Reset clears PlayerPrefs.path, so the prefs file must be named after it; scenes must be
		// registered before LoadLevel, which only logs a name it doesn't know.
		Engine.Reset();
		shownScene = null;
		PlayerPrefs.path = prefsFile;
		Scenes.Register();
		new GameObject("GameHandler").AddComponent<GameHandler>();
		Application.LoadLevel(firstScene);
		// LoadLevel only marks the scene, and Engine.Frame builds it at the end of this frame.
		Frames(1);
	}

	public static void Do(string command) {
		// Splitting into at most two parts keeps the rest as one argument: "key UpArrow 5" gives
		// "key" and "UpArrow 5".
		var words = command.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0]) {
			case "click": case "tap": Press(words[0], arg); break;
			case "key": Key(arg); break;
			case "hit": Contact(arg, "OnCollisionEnter"); break;
			case "stay": Contact(arg, "OnCollisionStay"); break;
			case "enter": Contact(arg, "OnTriggerEnter"); break;
			case "exit": Contact(arg, "OnTriggerExit"); break;
			case "enemy": Enemy(arg); break;
			case "wait":
				// A negative time gives a negative count, and Frames then runs no frame.
				if (float.TryParse(arg, out float seconds)) Frames((int)Math.Round(seconds / Step));
				else Console.WriteLine("wait takes seconds: " + arg);
				break;
			case "load": Application.LoadLevel(arg); Frames(1); break;
			case "show": Show(arg); break;
			case "prefs": Console.Write(File.Exists(PlayerPrefs.path) ? File.ReadAllText(PlayerPrefs.path) : ""); break;
			case "": break;
			default: Console.WriteLine("unknown command: " + command); break;
		}
	}

	static void Frames(int count) {
		for (int i = 0; i < count; i++) {
			Engine.Frame(Step);
			// Checked after every frame, because a load only happens at the end of one.
			if (Application.loadedLevelName != shownScene) Console.WriteLine("== scene " + (shownScene = Application.loadedLevelName));
		}
	}

	// A press in the middle of the button as it stands on screen now.
	static void Press(string how, string name) {
		// GameObject.Find skips inactive objects, so a hidden button is reported as not on screen.
		var o = GameObject.Find(name);
		var button = o == null ? null : o.GetComponent<GUITexture>();
		if (button == null) {
			Console.WriteLine("no button on screen: " + name);
			return;
		}
		var r = button.GetScreenRect();
		var at = new Vector3(r.x + r.width / 2f, r.y + r.height / 2f, 0f);
		if (how == "click") {
			Input.mousePosition = at;
			// The press lasts exactly one frame and is released below, whether it was a click or a
			// touch.
			Input.mouseDown = true;
		} else {
			Input.touches.Add(new Touch { phase = TouchPhase.Began, position = at });
		}
		Frames(1);
		Input.mouseDown = false;
		Input.touches.Clear();
	}

	static void Key(string arg) {
		var words = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int frames = 1;
		// The optional second word is the number of frames the key is held, 1 by default;
		// GetKeyDown is true only in the first of them.
		if (words.Length == 0 || !Enum.TryParse(words[0], out KeyCode key) || words.Length > 1 && !int.TryParse(words[1], out frames)) {
			Console.WriteLine("key takes a key (" + string.Join(", ", Enum.GetNames(typeof(KeyCode))) + ") and frames: " + arg);
			return;
		}
		Input.keys.Add(key);
		Frames(frames);
		Input.keys.Remove(key);
	}

	static GameObject Shark() {
		var shark = GameObject.FindWithTag("Player");
		if (shark == null) Console.WriteLine("no shark in this scene");
		return shark;
	}

	// A new object with that tag touches the shark.
	static void Contact(string tag, string message) {
		var shark = Shark();
		if (shark == null) return;
		// The new object carries the tag both as its name and as its tag, with a Rigidbody,
		// Animator and Collider; collision messages get it wrapped in a Collision, trigger
		// messages get its Collider.
		var other = new GameObject(tag) { tag = tag };
		other.AddComponent<Rigidbody>();
		other.AddComponent<Animator>();
		var collider = other.AddComponent<Collider>();
		shark.SendMessage(message, message.StartsWith("OnCollision") ? new Collision(other) : (object)collider);
		Frames(1);
	}

	// A new enemy starts, then the shark touches it.
	static void Enemy(string tag) {
		var shark = Shark();
		if (shark == null) return;
		var enemy = new GameObject(tag) { tag = tag };
		enemy.AddComponent<Enemy>();
		// This frame runs the enemy's Start before the shark's collider touches it.
		Frames(1);
		enemy.SendMessage("OnTriggerEnter", shark.GetComponent<Collider>());
		Frames(1);
	}

	static void Show(string name) {
		// Engine.objects includes inactive objects, unlike GameObject.Find, so hidden objects can
		// still be shown.
		var o = Engine.objects.Find(g => g.name == name);
		if (o == null) {
			Console.WriteLine("no object: " + name);
			return;
		}
		var text = o.GetComponent<GUIText>();
		var label = o.GetComponent<UnityEngine.UI.Text>();
		var texture = o.GetComponent<GUITexture>();
		// Only the first of GUIText, UI.Text and GUITexture is described; an object with none gets
		// its position and rotation.
		string what = text != null ? "text \"" + text.text + "\" " + text.color
			: label != null ? (label.enabled ? "text shown" : "text hidden")
			: texture != null ? "rect " + texture.GetScreenRect() + " " + texture.color + (texture.enabled ? "" : " disabled")
			: "at " + o.transform.position + " turned " + o.transform.eulerAngles;
		var animator = o.GetComponent<Animator>();
		var audio = o.GetComponent<AudioSource>();
		if (animator != null) what += animator.enabled ? ", animator on" : ", animator off";
		if (audio != null) what += audio.isPlaying ? ", sound playing" : ", sound stopped";
		Console.WriteLine(name + ": " + what + (o.activeInHierarchy ? "" : " (inactive)"));
	}
}
