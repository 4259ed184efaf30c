// Plain stand-in for the game engine (Unity), which is not rebuilt here: only the members that the
// scripts in src/ and the Fader call, plus Engine.Frame, the engine's player loop, for the host.
// No physics, rendering or pointer device: the host delivers those messages with SendMessage.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public virtual string name { get; set; }

		// The scripts only copy a GameObject.
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject source = original as GameObject;
			GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy as T;
		}

		public static void DontDestroyOnLoad(Object target) {
			((GameObject)target).kept = true;
		}
	}

	public class GameObject : Object {
		readonly List<Component> components = new List<Component>();
		internal bool kept;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name) {
			this.name = name;
			Engine.gObjects.Add(this);
			transform = AddComponent<Transform>();
		}

		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public void SendMessage(string methodName, object value = null) {
			foreach (Component component in components.ToArray()) Engine.Call(component, methodName, value);
		}
	}

	public class Component : Object {
		internal bool started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
	}

	public class MonoBehaviour : Component {
		public void Invoke(string methodName, float time) {
			Engine.gInvokes.Add((this, methodName, Time.time + time));
		}

		public void CancelInvoke(string methodName) {
			Engine.gInvokes.RemoveAll(i => i.target == this && i.method == methodName);
		}
	}

	// No parents, so local and world values are one.
	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Vector3 localPosition { get { return position; } set { position = value; } }
		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public override string ToString() { return "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ", " + z.ToString("0.##") + ")"; }
	}

	// Holds the Euler angles it was made from; no rotation maths.
	public struct Quaternion {
		public float x, y, z;
		public static Quaternion Euler(float x, float y, float z) { return new Quaternion { x = x, y = y, z = z }; }
	}

	// Keeps the triggers set, in order, for the host to read.
	public class Animator : Component {
		public readonly List<string> triggers = new List<string>();
		public void SetTrigger(string name) { triggers.Add(name); }
	}

	public class AudioSource : Component {
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Rigidbody2D : Component { public bool isKinematic; }

	public class SpriteRenderer : Component { public int sortingOrder; }

	public class Collider2D : Component { }

	public class Collision2D { public GameObject gameObject; }

	// An orthographic camera: the screen's centre is the camera's position, and orthographicSize
	// world units are half of Screen.height.
	public class Camera : Component {
		public float orthographicSize = 5f;

		public static Camera main {
			get { return Engine.gObjects.FirstOrDefault(o => o.tag == "MainCamera")?.GetComponent<Camera>(); }
		}

		public Vector3 ScreenToWorldPoint(Vector3 point) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (point.x - Screen.width / 2f) * orthographicSize / (Screen.height / 2f),
				c.y + (point.y - Screen.height / 2f) * orthographicSize / (Screen.height / 2f), c.z + point.z);
		}
	}

	public static class Screen {
		public static int width = 1024;
		public static int height = 768;
	}

	// The host sets the pointer.
	public static class Input {
		public static Vector3 mousePosition;
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Application {
		public static string loadedLevelName { get; private set; }

		// Ends every object not kept by DontDestroyOnLoad, with its pending Invokes.
		public static void LoadLevel(string name) {
			loadedLevelName = name;
			Engine.gObjects.RemoveAll(o => !o.kept);
			Engine.gInvokes.RemoveAll(i => !i.target.gameObject.kept);
		}
	}

	public static class Engine {
		public static readonly List<GameObject> gObjects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour target, string method, float time)> gInvokes = new List<(MonoBehaviour, string, float)>();

		// One frame of the player loop: Awake, then Start, for each component not yet started, then
		// Update on every active object, then the Invokes that have come due.
		public static void Frame(float seconds) {
			Time.deltaTime = seconds;
			Time.time += seconds;
			Component[] fresh = Live().Where(c => !c.started).ToArray();
			foreach (Component c in fresh) Call(c, "Awake");
			foreach (Component c in fresh) { c.started = true; Call(c, "Start"); }
			foreach (Component c in Live()) {
				if (c.gameObject.activeSelf && gObjects.Contains(c.gameObject)) Call(c, "Update");
			}
			foreach (var i in gInvokes.Where(i => i.time <= Time.time).ToArray()) {
				if (gInvokes.Remove(i)) Call(i.target, i.method);
			}
		}

		static Component[] Live() {
			return gObjects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<Component>()).ToArray();
		}

		// Calls a message method, public or not, with the value if it takes one.
		internal static void Call(Component target, string methodName, object value = null) {
			MethodInfo m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new[] { value } : null, null);
		}
	}
}
