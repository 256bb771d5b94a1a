// Stand-in for the iTween plug-in: MoveTo, FadeTo and ScaleTo on a straight (linear) curve,
// on scaled time, with the called members only.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {

	public enum EaseType { easeOutBack, linear }

	string kind;
	Hashtable args;
	float elapsed;
	bool running;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args) {
		var table = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "fade", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }

	public static void Stop(GameObject target) {
		foreach (var tween in target.GetComponents<iTween>()) Destroy(tween);
	}

	// A new tween replaces the one of the same kind already on the object.
	static void Launch(GameObject target, string kind, Hashtable args) {
		foreach (var tween in target.GetComponents<iTween>()) if (tween.kind == kind) Destroy(tween);
		var added = target.AddComponent<iTween>();
		added.kind = kind;
		added.args = args;
	}

	float Number(string key, float otherwise) {
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	void Update() {
		elapsed += Time.deltaTime;
		float delay = Number("delay", 0f), time = Number("time", 1f);
		if (elapsed < delay) return;
		if (!running) {
			running = true;
			from = Read();
			// Any "easetype" entry is ignored here, and a fade changes only this object's own
			// GUITexture or GUIText, whereas iTween applies the ease type and by default also
			// fades the object's children.
			to = kind == "fade" ? new Vector3(Number("alpha", Number("a", 0f)), 0f, 0f)
				: kind == "scale" ? (Vector3)args["scale"]
				: args.ContainsKey("position") ? (Vector3)args["position"]
				: new Vector3(Number("x", from.x), Number("y", from.y), from.z);
		}
		float done = time > 0f ? (elapsed - delay) / time : 1f;
		Write(Vector3.Lerp(from, to, done));
		if (done >= 1f) Destroy(this);
	}

	Vector3 Read() {
		if (kind == "move") return transform.position;
		if (kind == "scale") return transform.localScale;
		var texture = GetComponent<GUITexture>();
		return new Vector3(texture ? texture.color.a : GetComponent<GUIText>().color.a, 0f, 0f);
	}

	void Write(Vector3 value) {
		if (kind == "move") transform.position = value;
		else if (kind == "scale") transform.localScale = value;
		else if (GetComponent<GUITexture>()) GetComponent<GUITexture>().color = Alpha(GetComponent<GUITexture>().color, value.x);
		else GetComponent<GUIText>().color = Alpha(GetComponent<GUIText>().color, value.x);
	}

	static Color Alpha(Color color, float a) {
		color.a = a;
		return color;
	}
}
