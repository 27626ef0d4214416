// Stand-in for the Unity engine, which can't run here: only the members that the game scripts and the
// host call, doing the plain work of each, plus Engine, the scene loading and frame loop that Unity
// runs itself. What a player would see is printed through Debug.Log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component {}

	public class MonoBehaviour : Behaviour {
		// The one caller leaves the scene at once, so the routine runs to its first yield only.
		public void StartCoroutine(IEnumerator routine) { routine.MoveNext(); }
	}

	public class GameObject : Object {
		public string tag;
		public readonly Transform transform;
		public bool activeSelf { get; private set; } = true;
		readonly List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) {
			if (value != activeSelf && !Engine.loading) Debug.Log(name + (value ? " on" : " off"));
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public IEnumerable<MonoBehaviour> scripts => components.OfType<MonoBehaviour>();

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
	}

	public enum Space { World }

	/// <summary>Position and a turn about the up axis (yaw, in degrees), both relative to the parent.</summary>
	public class Transform : Component {
		public Vector3 localPosition;
		float yaw;
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();

		public Transform parent {
			get => parentTransform;
			set { parentTransform = value; value.children.Add(this); }
		}
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		float worldYaw => yaw + (parent == null ? 0 : parent.worldYaw);
		static Vector3 Turn(Vector3 v, float degrees) {
			double r = degrees * Math.PI / 180;
			return new Vector3((float)(v.x * Math.Cos(r) + v.z * Math.Sin(r)), v.y, (float)(v.z * Math.Cos(r) - v.x * Math.Sin(r)));
		}

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + Turn(localPosition, parent.worldYaw);
			set => localPosition = parent == null ? value : Turn(value - parent.position, -parent.worldYaw);
		}

		// Only the turn about the up axis is kept, read from an unnormalised quaternion as Unity does. A
		// zero quaternion is no rotation: it is reported and the turn stays as it was.
		public Quaternion localRotation {
			get { double r = yaw * Math.PI / 360; return new Quaternion(0, (float)Math.Sin(r), 0, (float)Math.Cos(r)); }
			set {
				if (value.x == 0 && value.y == 0 && value.z == 0 && value.w == 0) { Debug.Log(name + ": invalid rotation (0, 0, 0, 0)"); return; }
				yaw = (float)(Math.Atan2(value.y, value.w) * 360 / Math.PI);
			}
		}

		public void Rotate(Vector3 eulers, Space relativeTo) { yaw += eulers.y; }
		public void Rotate(float x, float y, float z) { yaw += y; }
		public Vector3 TransformDirection(Vector3 direction) => Turn(direction, worldYaw);
		public void LookAt(Vector3 worldPosition) {
			Vector3 d = worldPosition - position;
			yaw += (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI) - worldYaw;
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static float Distance(Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	}

	public class CharacterController : Component {
		// Moves by speed x deltaTime on the ground plane; gravity keeps the object on the ground.
		public void SimpleMove(Vector3 speed) { transform.position += new Vector3(speed.x, 0, speed.z) * Time.deltaTime; }
	}

	public class AnimationClip : Object {}

	public enum WrapMode { Default, Loop }

	public class Animation : Component {
		public AnimationClip clip;
		public WrapMode wrapMode;
		public List<AnimationClip> clips = new List<AnimationClip>();
		AnimationClip played;

		public AnimationClip GetClip(string name) => clips.FirstOrDefault(c => c.name == name);
		public void Play() {
			if (clip != played) Debug.Log(gameObject.name + " plays " + clip.name);
			played = clip;
		}
		// Play lets a clip that is already playing go on; after Stop it starts the clip from the beginning.
		public void Stop() { played = null; }
		public bool IsPlaying(string name) => played != null && played.name == name;
	}

	public enum KeyCode { None, Escape }

	public static class Input {
		public static float horizontal;
		public static KeyCode keyUp;
		public static float GetAxis(string axisName) => axisName == "Horizontal" ? horizontal : 0;
		public static bool GetKeyUp(KeyCode key) => key == keyUp;
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime => 0.02f * timeScale;
	}

	/// <summary>Kept in memory for the run; a missing key reads as 0 or "".</summary>
	public static class PlayerPrefs {
		public static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key) => values.TryGetValue(key, out object v) ? (int)v : 0;
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key) => values.TryGetValue(key, out object v) ? (string)v : "";
		public static void SetString(string key, string value) { values[key] = value; }
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel(int index) { Engine.next = index; }
		public static void LoadLevel(string name) { Engine.next = Array.IndexOf(Engine.buildOrder, name); }
		public static void Quit() { Debug.Log("quit"); Engine.quit = true; }
		public static void OpenURL(string url) { Debug.Log("open " + url); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Resources {
		// Reads Resources/<path>.png beside the program; null when it is missing.
		public static T Load<T>(string path) where T : Object, new() =>
			File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new T { name = path } : null;
	}

	public class Sprite : Object {}

	public class AudioSource : Component {
		public void Play() { Debug.Log("sound " + name); }
	}

	public class Collision {
		public GameObject gameObject;
	}

	public static class Mathf {
		public static int Min(int a, int b) => Math.Min(a, b);
	}

	public class WaitForSeconds {
		public WaitForSeconds(float seconds) {}
	}

	/// <summary>
	/// Unity's own part: loads a scene of the build order (the host builds its objects), sends the
	/// scripts Awake and Start, and steps frames: Start before a script's first Update, then Update
	/// and LateUpdate for the scripts on active objects, then the load that a script asked for.
	/// </summary>
	public static class Engine {
		public static string[] buildOrder;
		public static Action<string> buildScene;
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		internal static bool loading;
		internal static int next = -1;
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

		public static void Load(int index) {
			objects.Clear();
			started.Clear();
			next = -1;
			Application.loadedLevel = index;
			Debug.Log("scene " + buildOrder[index]);
			loading = true;
			buildScene(buildOrder[index]);
			loading = false;
			Send("Awake");
			Send("Start");
		}

		public static void Frame() {
			Send("Start");
			Send("Update");
			Send("LateUpdate");
			Input.keyUp = KeyCode.None;
			if (next >= 0) Load(next);
		}

		static void Send(string message) {
			foreach (MonoBehaviour script in objects.SelectMany(o => o.scripts).ToList()) {
				if (script.gameObject.activeInHierarchy && (message != "Start" || started.Add(script))) Send(script, message);
			}
		}

		/// <summary>Calls the script's method of that name, if it has one; an exception is printed and the frame goes on.</summary>
		public static void Send(MonoBehaviour script, string message, params object[] args) {
			try {
				script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
			} catch (TargetInvocationException e) {
				Debug.Log(e.InnerException);
			}
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		string value = "";
		public string text { get => value; set { this.value = value; Debug.Log(name + " reads \"" + value + "\""); } }
	}

	public class Image : Component {
		Sprite image;
		public Sprite sprite { get => image; set { image = value; Debug.Log(name + " shows " + (value == null ? "nothing" : value.name)); } }
	}

	public class Button : Component {}
}
