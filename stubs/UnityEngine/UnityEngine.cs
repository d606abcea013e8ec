// A plain stand-in for the Unity engine, not Unity itself: the members that src/ and the start call, and the engine's
// part that they rely on: the frame loop and its messages, prefabs, 2D trigger contacts, the animation end event.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class SerializeField : Attribute {
	}

	// The stand-in's own: the live scene, the scenes that Application.LoadLevel builds, and the frame loop.
	public static class Engine {
		public static List<GameObject> live = new List<GameObject> ();
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		internal static HashSet<GameObject> dead = new HashSet<GameObject> ();
		static HashSet<Component> started = new HashSet<Component> ();
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)> ();

		public static void Frame () {
			var scripts = live.Where (g => g.activeSelf).SelectMany (g => g.components).ToList ();
			foreach (var c in scripts) {
				if (started.Add (c)) {
					Call (c, "Start", null);
				}
			}
			var colliders = scripts.OfType<Collider2D> ().ToList ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders[i], b = colliders[j];
					Vector3 d = a.transform.position - b.transform.position;
					// Any two overlapping colliders trigger OnTriggerEnter2D here; Unity also
					// needs a trigger collider and a Rigidbody2D.
					if (Mathf.Sqrt (d.x * d.x + d.y * d.y) >= a.radius + b.radius) {
						contacts.Remove ((a, b));
					} else if (contacts.Add ((a, b))) {
						a.gameObject.SendMessage ("OnTriggerEnter2D", b);
						b.gameObject.SendMessage ("OnTriggerEnter2D", a);
					}
				}
			}
			foreach (var c in scripts) {
				Call (c, "Update", null);
			}
			live.RemoveAll (dead.Contains);
			dead.Clear ();
		}

		internal static void Call (Component c, string method, object value) {
			var m = c.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke (c, value == null ? null : new[] { value });
		}

		internal static void Load (string name) {
			live.Clear ();
			started.Clear ();
			contacts.Clear ();
			scenes[name] ();
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) => (this.x, this.y) = (x, y);
		public static Vector2 operator - (Vector2 a, Vector2 b) => new Vector2 (a.x - b.x, a.y - b.y);
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z = 0) => (this.x, this.y, this.z) = (x, y, z);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
		public override string ToString () => string.Format ("({0:F2}, {1:F2}, {2:F2})", x, y, z);
	}

	public struct Color {
		public float r, g, b, a;

		public static Color clear => new Color ();
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;

		public static float Sqrt (float f) => (float)Math.Sqrt (f);
		public static float Pow (float f, float p) => (float)Math.Pow (f, p);
		public static float Atan2 (float y, float x) => (float)Math.Atan2 (y, x);
	}

	public static class Time {
		/// <summary>
		/// Fixed at one sixtieth of a second in this stub; in Unity it is the measured time of the
		/// last frame.
		/// </summary>
		public const float deltaTime = 1 / 60f;
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
	}

	public static class Application {
		public static void LoadLevel (string name) => Engine.Load (name);
	}

	public struct Touch {
		public Vector2 position;
	}

	// What the start holds for this frame.
	public static class Input {
		public static bool mouseButton;
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];

		public static int touchCount => touches.Length;
		public static bool GetMouseButton (int button) => button == 0 && mouseButton;
	}

	public class Object {
		public static T Instantiate<T> (T original) where T : Object {
			var component = original as Component;
			var source = component == null ? original as GameObject : component.gameObject;
			var copy = new GameObject (source.name + "(Clone)") { tag = source.tag };
			// Components are copied field by field, so references to the original's components
			// keep pointing at the original, unlike Unity, which remaps them to the clone.
			copy.components = source.components.Select (c => (Component)c.MemberwiseClone ()).ToList ();
			copy.components.ForEach (c => c.gameObject = copy);
			return (T)(component == null ? copy : (Object)copy.components[source.components.IndexOf (component)]);
		}

		public static void Destroy (GameObject obj) => Engine.dead.Add (obj);
	}

	public class GameObject : Object {
		public string name;
		public string tag = "Untagged";
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
			Engine.live.Add (this);
		}

		public bool activeSelf { get; private set; } = true;
		public Transform transform => (Transform)components[0];

		public static GameObject Find (string name) => Engine.live.Find (g => g.name == name && g.activeSelf);
		public void SetActive (bool value) => activeSelf = value;
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public T AddComponent<T> () where T : Component, new() {
			components.Add (new T { gameObject = this });
			return (T)components.Last ();
		}

		public void SendMessage (string method, object value = null) {
			foreach (var c in components.ToList ()) {
				Engine.Call (c, method, value);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition, localScale = new Vector3 (1, 1, 1), eulerAngles;

		/// <summary>
		/// Only adds the parent's position, unlike Unity, which also applies the parent's rotation
		/// and scale.
		/// </summary>
		public Vector3 position => parent == null ? localPosition : parent.position + localPosition;
	}

	public class MonoBehaviour : Component {
	}

	public class SpriteRenderer : Component {
		public Color color = new Color { r = 1, g = 1, b = 1, a = 1 };
	}

	// A circle.
	public class Collider2D : Component {
		public float radius = 0.5f;
	}

	// Plays one clip of a set length, then sends the clip's end event to the scripts of its object.
	public class Animator : Component {
		public float length;
		public string endEvent;
		float time;

		void Update () {
			if (time < length && (time += Time.deltaTime) >= length) {
				gameObject.SendMessage (endEvent);
			}
		}
	}

	// A fixed screen of 800 x 600 pixels seen through an orthographic view, 10 units high, centred on the camera.
	public class Camera : Component {
		/// <summary>
		/// Takes the first camera whatever its tag or state, and throws if there is none; Unity
		/// gives the first enabled camera tagged MainCamera, or null.
		/// </summary>
		public static Camera main => Engine.live.Select (g => g.GetComponent<Camera> ()).First (c => c != null);

		public Vector3 ScreenToWorldPoint (Vector3 p) => transform.position + new Vector3 ((p.x - 400) / 60, (p.y - 300) / 60, p.z);
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text = "";
	}
}
