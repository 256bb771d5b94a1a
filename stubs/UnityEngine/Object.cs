// Stand-in for the Unity engine: objects, components and the messages the engine sends them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;
		public string name { get; set; }

		static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// This stub removes the object at once and calls only OnDisable, while Unity defers
		/// destruction to the end of the frame and calls OnDestroy.
		/// </summary>
		public static void Destroy(Object obj) {
			if (obj == null) return;
			if (obj is GameObject g) {
				foreach (var o in Engine.objects.Where(o => o.IsUnder(g)).ToList()) {
					foreach (var c in o.components.ToList()) Destroy(c);
					Engine.objects.Remove(o);
					o.destroyed = true;
				}
			} else if (obj is Component c) {
				if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) b.Call("OnDisable");
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
		}

		public static void DontDestroyOnLoad(Object obj) {
			((obj as GameObject) ?? ((Component)obj).gameObject).kept = true;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var from = (GameObject)original;
			var clone = new GameObject(from.name + "(Clone)") { tag = from.tag };
			// The clone gets fresh components with default fields and no children, unlike Unity,
			// which copies field values and the whole hierarchy.
			foreach (var c in from.components.Where(c => !(c is Transform))) clone.AddComponent(c.GetType());
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		public static Object FindObjectOfType(Type type) =>
			Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;
		public string tag { get; set; } = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject(string name) : this(name, true) { }

		// A template (a loaded resource) is not part of the scene.
		internal GameObject(string name, bool inScene) {
			this.name = name;
			transform = (Transform)AddComponent(typeof(Transform));
			if (inScene) Engine.objects.Add(this);
		}

		internal bool IsUnder(GameObject g) {
			for (var t = transform; t != null; t = t.parent) if (t.gameObject == g) return true;
			return false;
		}

		internal bool Kept => kept || transform.parent != null && transform.parent.gameObject.Kept;

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type) {
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (c is Behaviour b && activeInHierarchy) b.Awaken();
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Turning an object on calls no OnEnable in this stub, unlike Unity.
		/// </summary>
		public void SetActive(bool value) {
			var leaving = value ? new List<Behaviour>() : Engine.objects.Where(o => o.activeInHierarchy && o.IsUnder(this))
				.SelectMany(o => o.components).OfType<Behaviour>().Where(b => b.enabled).ToList();
			active = value;
			foreach (var b in leaving) b.Call("OnDisable");
		}

		// Reaches private methods too, as in Unity.
		public void SendMessage(string methodName, object value = null) {
			// A message that no script receives is silently dropped here, where Unity's default
			// logs an error.
			foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Call(methodName, value);
		}

		public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
		public static GameObject FindWithTag(string tag) => Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component {
		bool on = true;
		internal bool awake, started;

		/// <summary>
		/// Setting enabled to true calls no OnEnable in this stub, unlike Unity.
		/// </summary>
		public bool enabled {
			get => on;
			set {
				bool leaving = on && !value && gameObject.activeInHierarchy;
				on = value;
				if (leaving) Call("OnDisable");
			}
		}

		internal void Awaken() {
			if (awake) return;
			awake = true;
			Call("Awake");
		}

		internal void Call(string method, object arg = null) {
			var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			try {
				m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		public static void print(object message) => Debug.Log(message);

		public void Invoke(string methodName, float time) => StartCoroutine(Delay(methodName, time));

		IEnumerator Delay(string methodName, float time) {
			yield return new WaitForSeconds(time);
			Call(methodName);
		}

		public void StartCoroutine(IEnumerator routine) {
			var r = new Engine.Routine { owner = this, steps = routine };
			Engine.routines.Add(r);
			Engine.Step(r);
		}
	}

	// Positions follow the parent's position and rotation; scale is not applied to children.
	public class Transform : Component {
		Transform up;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		// Setting the parent keeps the world position and rotation, as in Unity.
		public Transform parent {
			get => up;
			set {
				var p = position;
				var r = rotation;
				up = value;
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			get => up == null ? localPosition : up.position + up.rotation * localPosition;
			set => localPosition = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position);
		}

		public Quaternion rotation {
			get => up == null ? localRotation : up.rotation * localRotation;
			set => localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value;
		}

		public Vector3 eulerAngles => rotation.eulerAngles;

		public void Translate(Vector3 translation, Space relativeTo) =>
			position = position + (relativeTo == Space.World ? translation : rotation * translation);

		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
	}
}
