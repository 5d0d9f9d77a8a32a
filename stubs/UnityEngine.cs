// Stand-in for the Unity engine (UnityEngine), not the engine itself: the object model, a frame
// loop, scene loading, box raycasts, prefs, input and audio and animation timing, with only the
// members the game's scripts call and what a host needs to build scenes and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;
		internal virtual bool Dead { get { return destroyed; } }
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.Dead, bNull = (object)b == null || b.Dead;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Destruction is immediate here: the object leaves Engine.objects and compares equal to
		/// null at once, while Unity waits until after the current Update loop.
		/// </summary>
		public static void Destroy(Object o)
		{
			GameObject go = o as GameObject;
			if (go == null) { o.destroyed = true; return; }
			foreach (Transform child in go.transform) Destroy(child.gameObject);
			go.destroyed = true;
			Engine.objects.Remove(go);
		}

		/// <summary>
		/// Only a GameObject is accepted here; a component throws InvalidCastException, whereas
		/// Unity keeps the component's whole GameObject.
		/// </summary>
		public static void DontDestroyOnLoad(Object o) { ((GameObject)o).keep = true; }

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).Where(c => !c.Dead).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool started;
		internal override bool Dead { get { return destroyed || gameObject.destroyed; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component { }
	public class MonoBehaviour : Behaviour { }

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool keep;
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			// Awake runs on every AddComponent here, even on an inactive object; Unity delays
			// Awake until the object first becomes active.
			Engine.Call(c, "Awake");
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)components.FirstOrDefault(c => c is T && !c.Dead);
		}

		/// <summary>Calls the method on every component that has it, as a button's message does.</summary>
		public void SendMessage(string methodName)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				received |= Engine.Call(c, methodName);
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();
		/// <summary>
		/// A plain world position: moving a parent does not move its children here, as it does in
		/// Unity.
		/// </summary>
		public Vector3 position;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	/// <summary>The host's side of the engine: scenes by name in build order, and the frame loop.</summary>
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static string pendingLevel;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		/// <summary>Empties the run: objects, scenes, prefs, time, input and what was recorded.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) Object.Destroy(go);
			scenes.Clear();
			pendingLevel = null;
			PlayerPrefs.DeleteAll();
			Time.timeScale = 1;
			Input.Clear();
			Application.quitCalled = false;
			Application.openedURL = null;
		}

		/// <summary>Destroys every object not kept by DontDestroyOnLoad and builds the named scene.</summary>
		public static void Load(string name)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.keep && go.transform.parent == null) Object.Destroy(go);
			Application.loadedLevel = scenes.FindIndex(s => s.Key == name);
			Application.loadedLevelName = name;
			scenes[Application.loadedLevel].Value();
		}

		/// <summary>One frame: Start where due, Update, OnGUI, then a level load that was asked for.</summary>
		public static void Frame()
		{
			Time.unscaledTime += Time.frameLength;
			foreach (string step in new[] { "Start", "Update", "OnGUI" })
				foreach (GameObject go in objects.ToArray())
					foreach (Component c in go.components.ToArray())
					{
						if (c.Dead || !go.activeInHierarchy) continue;
						if (step == "Start" && !c.started) { c.started = true; Call(c, step); }
						else if (step != "Start" && c.started) Call(c, step);
					}
			Input.Clear();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				Load(level);
			}
		}

		internal static bool Call(Component c, string methodName)
		{
			Type type = c.GetType();
			string key = type.FullName + "." + methodName;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = type; m == null && t != null; t = t.BaseType)
					m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[key] = m;
			}
			if (m == null) return false;
			// The returned value is dropped, so an IEnumerator Start never runs its body here,
			// where Unity runs it as a coroutine.
			m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
			return true;
		}
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y) : this(x, y, 0) { }
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 diff = target - current;
			float dist = diff.magnitude;
			if (dist <= maxDistanceDelta || dist == 0) return target;
			return current + diff * (maxDistanceDelta / dist);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color green { get { return new Color(0, 1, 0); } }
	}

	/// <summary>A screen rectangle in GUI coordinates (origin at the top left).</summary>
	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
	}

	public class Collider : Component { }

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics
	{
		/// <summary>Nearest box hit along the ray within distance; boxes the ray starts inside are skipped.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			Vector3 dir = direction * (1 / direction.magnitude);
			foreach (GameObject go in Engine.objects.Where(g => g.activeInHierarchy))
				foreach (BoxCollider box in go.components.OfType<BoxCollider>().Where(b => !b.Dead))
				{
					Vector3 c = go.transform.position + box.center;
					float[] o = { origin.x - c.x, origin.y - c.y, origin.z - c.z };
					float[] d = { dir.x, dir.y, dir.z };
					float[] h = { box.size.x / 2, box.size.y / 2, box.size.z / 2 };
					if (Enumerable.Range(0, 3).All(i => Math.Abs(o[i]) <= h[i])) continue;
					float near = 0, far = distance;
					for (int i = 0; i < 3 && near <= far; i++)
					{
						if (d[i] == 0) { if (Math.Abs(o[i]) > h[i]) near = far + 1; continue; }
						float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
						near = Math.Max(near, Math.Min(t1, t2));
						far = Math.Min(far, Math.Max(t1, t2));
					}
					if (near <= far && near < hit.distance)
						hit = new RaycastHit { collider = box, distance = near, point = origin + dir * near };
				}
			return hit.collider != null;
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public int pixelWidth = 800, pixelHeight = 480;

		public static Camera main
		{
			get { GameObject go = GameObject.FindGameObjectWithTag("MainCamera"); return go ? go.GetComponent<Camera>() : null; }
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float unit = 2 * orthographicSize / pixelHeight;
			Vector3 at = transform.position;
			return new Vector3(at.x + (p.x - pixelWidth / 2f) * unit, at.y + (p.y - pixelHeight / 2f) * unit, at.z + p.z);
		}
	}

	public static class Time
	{
		/// <summary>
		/// Every frame lasts exactly 1/60 s here, whereas Unity's frame time varies from frame to
		/// frame.
		/// </summary>
		public const float frameLength = 1 / 60f;
		public static float timeScale = 1;
		internal static float unscaledTime;
		public static float deltaTime { get { return frameLength * timeScale; } }
	}

	public static class Mathf
	{
		public static float Round(float f) { return (float)Math.Round(f); }

		/// <summary>Critically damped spring toward target, taking smoothTime to get most of the way.</summary>
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
		{
			float dt = Time.deltaTime;
			float omega = 2 / Math.Max(0.0001f, smoothTime);
			float x = omega * dt;
			float decay = 1 / (1 + x + 0.48f * x * x + 0.235f * x * x * x);
			float change = current - target;
			float temp = (currentVelocity + omega * change) * dt;
			currentVelocity = (currentVelocity - omega * temp) * decay;
			float output = target + (change + temp) * decay;
			if (dt > 0 && (target - current > 0) == (output > target))
			{
				output = target;
				currentVelocity = 0;
			}
			return output;
		}
	}

	public enum KeyCode { None, Escape }

	/// <summary>The device: what the host sets for the next frame; cleared after it.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseDown, mouseHeld;
		public static KeyCode keyReleased;
		/// <summary>The object a touch lands on this frame (a tk2dButton answers it).</summary>
		public static GameObject tapped;
		/// <summary>A click in GUI coordinates this frame, for GUI.Button.</summary>
		public static Vector2? guiClick;

		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButton(int button) { return button == 0 && (mouseDown || mouseHeld); }
		public static bool GetKeyUp(KeyCode key) { return keyReleased == key; }

		internal static void Clear()
		{
			mouseDown = mouseHeld = false;
			keyReleased = KeyCode.None;
			tapped = null;
			guiClick = null;
		}
	}

	public static class GUI
	{
		public static bool Button(Rect position, string text) { return Input.guiClick.HasValue && position.Contains(Input.guiClick.Value); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		/// <summary>
		/// Draws nothing here; Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Application
	{
		public static int loadedLevel = -1;
		public static string loadedLevelName;
		public static bool quitCalled;
		public static string openedURL;

		public static bool CanStreamedLevelBeLoaded(string name) { return Engine.scenes.Any(s => s.Key == name); }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			if (CanStreamedLevelBeLoaded(name)) Engine.pendingLevel = name;
			else Debug.LogError("Level '" + name + "' is not in the build");
		}

		public static void LoadLevel(int index) { LoadLevel(Engine.scenes[index].Key); }
		/// <summary>
		/// Only records the call here; Unity closes the player.
		/// </summary>
		public static void Quit() { quitCalled = true; Console.WriteLine("Application.Quit"); }
		public static void OpenURL(string url) { openedURL = url; Console.WriteLine("OpenURL " + url); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory and vanish when the process ends; Unity writes them to disk.
		/// </summary>
		static Dictionary<string, int> values = new Dictionary<string, int>();
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { int v; return values.TryGetValue(key, out v) ? v : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	/// <summary>Plays a clip for its length in unscaled time, then stops.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		float endTime = -1;
		public bool isPlaying { get { return Time.unscaledTime < endTime; } }
		/// <summary>
		/// No sound is made; only an end time is kept. With no clip this throws, where Unity plays
		/// nothing.
		/// </summary>
		public void Play() { endTime = Time.unscaledTime + clip.length; }
		public void Stop() { endTime = -1; }
		public void PlayOneShot(AudioClip oneShot) { endTime = Math.Max(endTime, Time.unscaledTime + oneShot.length); }
	}

	public class AnimationClip : Object
	{
		public float length;
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AnimationState
	{
		public float speed = 1, time, length;
		internal bool playing;
	}

	/// <summary>Named clips; a playing one moves its time by deltaTime x speed until it leaves 0..length.</summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { length = clip.length }; }
		public AnimationState this[string clipName] { get { AnimationState s; return states.TryGetValue(clipName, out s) ? s : null; } }
		public bool IsPlaying(string clipName) { AnimationState s = this[clipName]; return s != null && s.playing; }

		public bool Play(string clipName)
		{
			foreach (AnimationState other in states.Values) other.playing = false;
			// A name never added throws KeyNotFoundException here, while Unity's Play returns
			// false.
			states[clipName].playing = true;
			return true;
		}

		void Update()
		{
			foreach (AnimationState s in states.Values.Where(s => s.playing))
			{
				s.time += Time.deltaTime * s.speed;
				if (s.time > s.length || s.time < 0)
				{
					s.playing = false;
					s.time = 0;
				}
			}
		}
	}

	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
