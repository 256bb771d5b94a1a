// The scenes of the game, built by the names the scripts load (the engine's scene files are not
// part of this code). Objects carry the names the scripts look up, and serialized fields are
// filled as a scene file would fill them.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes {

	static int slot;

	public static void Register() {
		for (int n = 1; n <= 15; n++) {
			int level = n;
			Engine.scenes["Level" + n] = () => Level(level);
		}
		Engine.scenes["LevelSelection"] = () => Page<LevelSelection>();
		Engine.scenes["LevelComplete"] = () => Page<LevelComplete>();
		Engine.scenes["LevelFail"] = () => Page<LevelFail>();
		Engine.scenes["GameWin"] = () => Page<GameWin>();
		Engine.scenes["Loading"] = () => Page<LoadingPage>();
		Engine.scenes["MenuPage"] = () => { };
		Engine.scenes["SharkSelection"] = () => { };
	}

	static void Level(int level) {
		new GameObject("Main Camera").tag = "MainCamera";
		new GameObject("Daylight Water");
		new GameObject("BloodParticle").AddComponent<ParticleSystem>();
		new GameObject("ScorePop").AddComponent<GUIText>();
		foreach (var name in new[] { "HealthBarFill", "HealthBarFrame", "TimerIcon", "AttackButn", "GreenRing1", "GreenRing2", "GreenRing3", "GreenRing4", "Controlls" })
			Gui(name, null);
		var tasks = new GameObject("TaskObjs").transform;
		foreach (var name in new[] { "TaskPatch", "TaskTitle", "TaskClose", "ClosePopUp" })
			Gui(name, tasks);
		var help = new GameObject("HelpObjects").transform;
		foreach (var name in new[] { "HelpPop", "HelpOk", "HelpPopBG", "HelpClose" })
			Gui(name, help);
		GameObject.Find("HelpOk").AddComponent<Animation>();
		if (level == 2) {
			var boat = new GameObject("MotorBoat");
			boat.AddComponent<Animator>().enabled = false;
			boat.AddComponent<AudioSource>();
		}

		var shark = new GameObject("Shark");
		shark.tag = "Player";
		new GameObject("Armature").transform.parent = shark.transform;
		shark.AddComponent<Animation>();
		shark.AddComponent<Rigidbody>();
		shark.AddComponent<Collider>();
		Fill(shark.AddComponent<Controller>());

		var manager = new GameObject("GameManager").AddComponent<GameManager>();
		manager.LevelTarget = 4;
		Fill(manager);
		// GameManager does not size its Next button: the scene does.
		manager.NextButton.pixelInset = new Rect(0f, 0f, 128f, 128f);
		var handler = new GameObject("TaskHandler").AddComponent<TaskHandler>();
		handler.mFrist = 1;
		handler.mSecond = 1;
		handler.mThird = 2;
		handler.mFourth = 1;
	}

	static void Page<T>() where T : Component {
		Fill(new GameObject(typeof(T).Name).AddComponent<T>());
	}


	// Each GUITexture gets a place of its own, two screens apart, so that one click hits one
	// button until a script moves it.
	static GUITexture Gui(string name, Transform parent) {
		var o = new GameObject(name);
		o.transform.parent = parent;
		o.transform.position = new Vector3(2f * ++slot, 0f, 0f);
		return o.AddComponent<GUITexture>();
	}

	// An empty GUITexture, GUIText, UI.Text or Transform field gets the scene object of the
	// field's name, made when there is none; arrays get numbered elements.
	static void Fill(Component script) {
		var fields = script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			.Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField)));
		foreach (var f in fields) {
			var type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			if (!new[] { typeof(GUITexture), typeof(GUIText), typeof(UnityEngine.UI.Text), typeof(Transform) }.Contains(type))
				continue;
			if (!f.FieldType.IsArray) {
				if (f.GetValue(script) == null) f.SetValue(script, Part(f.Name, type));
				continue;
			}
			var parts = (Array)f.GetValue(script) ?? Array.CreateInstance(type, 1);
			for (int i = 0; i < parts.Length; i++)
				if (parts.GetValue(i) == null) parts.SetValue(Part(f.Name + (i + 1), type), i);
			f.SetValue(script, parts);
		}
	}

	static Component Part(string name, Type type) {
		var o = Engine.objects.Find(g => g.name == name) ?? (type == typeof(GUITexture) ? Gui(name, null).gameObject : new GameObject(name));
		return type == typeof(Transform) ? o.transform : o.GetComponent(type) ?? o.AddComponent(type);
	}
}
