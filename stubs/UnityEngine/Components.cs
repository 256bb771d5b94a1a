// Stand-in for the Unity engine: the built-in components the scripts use. Nothing is drawn or
// heard here and there is no physics step: the host reports contacts itself.
using System.Collections.Generic;

namespace UnityEngine {

	public class GUITexture : Behaviour {
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

		// The transform's x and y are a fraction of the screen; the inset is in pixels.
		public Rect GetScreenRect() => new Rect(transform.position.x * Screen.width + pixelInset.x,
			transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
	}

	public class GUIText : Behaviour {
		public string text = "";
		public int fontSize;
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public class AnimationState {
		public float speed = 1f;
		public float normalizedTime;
	}

	// Every clip lasts one second at speed 1 and plays once.
	public class Animation : Behaviour {
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState();

		public void CrossFade(string animation, float fadeLength) {
			if (playing == animation) return;
			playing = animation;
			this[animation].normalizedTime = 0f;
		}

		public bool IsPlaying(string name) => playing == name;

		void Update() {
			if (playing == null) return;
			var s = this[playing];
			s.normalizedTime += Time.deltaTime * s.speed;
			if (s.normalizedTime >= 1f) playing = null;
		}
	}

	public class Animator : Behaviour { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}

	public class ParticleSystem : Component {
		public float startLifetime = 5f;
		public void Play() { }
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		// One physics step of 0.02 s on a body of 1 kg.
		public void AddForce(Vector3 force) => velocity = velocity + force * 0.02f;
	}

	public class Collider : Component { }
	public class CharacterController : Collider { }

	public class Collision {
		public Collision(GameObject other) { gameObject = other; }
		public GameObject gameObject { get; }
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour { }
}
