// Stand-in for the Unity engine, which cannot run here and is not rebuilt: the plain part of
// UnityEngine that this game's scripts call (objects, components, a frame loop, Invoke timers,
// mouse and keys, scene loads, prefs), and Engine, through which a host builds objects and drives
// the frames the way the engine would. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) : this(x, y, 0f) { }
		public float this[int i]
		{
			// Any index other than 0 or 1 reads or writes z here, whereas Unity's Vector3 throws
			// for an index outside 0 to 2.
			get { return i == 0 ? x : i == 1 ? y : z; }
			set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
		}
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 min { get { return new Vector3(center.x - size.x / 2, center.y - size.y / 2, center.z - size.z / 2); } }
		public Vector3 max { get { return new Vector3(center.x + size.x / 2, center.y + size.y / 2, center.z + size.z / 2); } }
		public bool Intersects(Bounds other)
		{
			for (int i = 0; i < 3; i++)
				if (min[i] > other.max[i] || max[i] < other.min[i])
					return false;
			return true;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>Removes a component, or an object with its children and components, at once.</summary>
		public static void Destroy(Object target)
		{
			// Destruction happens during the call here, whereas Unity delays Destroy until after
			// the current frame's updates. A Transform target is ignored here without the error
			// Unity logs.
			GameObject go = target as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToList())
					Destroy(child.gameObject);
				go.transform.parent = null;
				foreach (Component c in go.components)
					c.destroyed = true;
				Engine.objects.Remove(go);
			}
			else if (target is Component && !(target is Transform))
				((Component)target).gameObject.components.Remove((Component)target);
			else
				return;
			target.destroyed = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { active = value; }
		public void SetActiveRecursively(bool value)
		{
			active = value;
			foreach (Transform child in transform.children)
				child.gameObject.SetActiveRecursively(value);
		}
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!components.Any(need.type.IsInstanceOfType))
					AddComponent(need.type);
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}
		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		/// <summary>Calls the named method, public or not, on every behaviour of this object that still exists.</summary>
		public void SendMessage(string methodName)
		{
			// A message that no behaviour handles is dropped silently here, whereas Unity's
			// SendMessage logs an error by default when it finds no receiver.
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
				behaviour.Call(methodName);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	/// <summary>Position, scale and angles; a child's position is its parent's plus its own local one.</summary>
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		/// <summary>Angles in degrees; only iTween turns them.</summary>
		public Vector3 eulerAngles;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = world;
			}
		}
		public Vector3 position
		{
			// World position is a plain sum of local positions here, whereas Unity also applies
			// each parent's rotation and scale.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}
		public Vector3 lossyScale
		{
			get
			{
				Vector3 scale = localScale;
				for (Transform t = parentTransform; t != null; t = t.parentTransform)
					scale = new Vector3(scale.x * t.localScale.x, scale.y * t.localScale.y, scale.z * t.localScale.z);
				return scale;
			}
		}
		public Transform GetChild(int index) { return children[index]; }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public void Invoke(string methodName, float time)
		{
			Engine.timers.Add((Time.time + time, this, methodName));
		}

		internal void Call(string methodName)
		{
			if (destroyed)
				return;
			MethodInfo method;
			if (!methods.TryGetValue((GetType(), methodName), out method))
			{
				for (Type t = GetType(); method == null && t != null; t = t.BaseType)
					method = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[(GetType(), methodName)] = method;
			}
			if (method != null)
				method.Invoke(this, null);
		}
	}

	public class BoxCollider : Behaviour
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
		/// <summary>World box from the object's position and scale; empty at the origin while the collider is off or its object inactive.</summary>
		public Bounds bounds
		{
			get
			{
				if (!enabled || !gameObject.activeInHierarchy)
					return new Bounds();
				Vector3 scale = transform.lossyScale;
				return new Bounds(transform.position + center, new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y), Math.Abs(size.z * scale.z)));
			}
		}
	}

	public class Animator : Behaviour { }
	public class MeshRenderer : Behaviour { }
	public class AudioSource : Behaviour
	{
		public bool mute;
	}

	/// <summary>An orthographic camera at the origin, 10 units high on a 1280 by 720 screen.</summary>
	public class Camera
	{
		/// <summary>
		/// This camera is fixed and never null, whereas Unity's Camera.main looks up the enabled
		/// camera tagged MainCamera and may return null.
		/// </summary>
		public static readonly Camera main = new Camera();
		const float PixelsPerUnit = 72f, HalfWidth = 640f, HalfHeight = 360f;
		public Vector3 WorldToScreenPoint(Vector3 p) { return new Vector3(p.x * PixelsPerUnit + HalfWidth, p.y * PixelsPerUnit + HalfHeight, p.z); }
		public Vector3 ScreenToWorldPoint(Vector3 p) { return new Vector3((p.x - HalfWidth) / PixelsPerUnit, (p.y - HalfHeight) / PixelsPerUnit, p.z); }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static Vector3 mousePosition { get; internal set; }
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Application
	{
		/// <summary>
		/// These only record the request: no scene is loaded, no page is opened and the process
		/// keeps running, unlike Unity.
		/// </summary>
		public static void LoadLevel(string name) { Engine.Record("scene " + name); }
		public static void OpenURL(string url) { Engine.Record("url " + url); }
		public static void Quit() { Engine.Record("quit"); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Only ints are kept, and only in memory for the process, whereas Unity's PlayerPrefs also
		/// holds floats and strings and saves them to disk.
		/// </summary>
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) { int value; return ints.TryGetValue(key, out value) ? value : 0; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>
	/// The host's side of the engine: it builds objects with new GameObject and AddComponent, then
	/// presses keys and the mouse (in world units) and steps frames of FrameTime seconds.
	/// </summary>
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(float due, MonoBehaviour target, string method)> timers = new List<(float, MonoBehaviour, string)>();
		/// <summary>What the game asked of the engine, as "scene X", "url X" or "quit", oldest first.</summary>
		public static readonly List<string> Requests = new List<string>();
		static bool mouseHeld, mousePressed, mouseReleased;
		static GameObject mouseTarget;

		/// <summary>A fresh scene: no objects, timers, input or requests. Prefs are kept.</summary>
		public static void Reset()
		{
			objects.Clear();
			timers.Clear();
			Requests.Clear();
			Input.keysDown.Clear();
			mouseHeld = mousePressed = mouseReleased = false;
			mouseTarget = null;
			Time.time = 0f;
		}

		internal static void Record(string request)
		{
			Requests.Add(request);
			Console.WriteLine("[engine] " + request);
		}

		public static void KeyDown(KeyCode key) { Input.keysDown.Add(key); }
		public static void MouseDown(float x, float y) { MouseMove(x, y); mouseHeld = mousePressed = true; }
		public static void MouseMove(float x, float y) { Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0f)); }
		public static void MouseUp() { mouseHeld = false; mouseReleased = true; }

		/// <summary>Steps as many frames as fit in the given seconds.</summary>
		public static void Step(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
				Frame();
		}

		public static void Frame()
		{
			Time.deltaTime = FrameTime;
			Time.time += FrameTime;
			List<MonoBehaviour> running = objects.Where(o => o.activeInHierarchy)
				.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
			foreach (MonoBehaviour behaviour in running.Where(b => !b.started))
			{
				behaviour.started = true;
				behaviour.Call("Start");
			}
			if (mousePressed)
				Mouse("OnMouseDown", mouseTarget = UnderMouse());
			else if (mouseHeld)
				Mouse("OnMouseDrag", mouseTarget);
			if (mouseReleased)
				Mouse("OnMouseUp", mouseTarget);
			foreach (MonoBehaviour behaviour in running)
				if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
					behaviour.Call("Update");
			foreach (var timer in timers.Where(t => t.due <= Time.time).ToList())
			{
				timers.Remove(timer);
				timer.target.Call(timer.method);
			}
			Input.keysDown.Clear();
			mousePressed = mouseReleased = false;
		}

		static void Mouse(string message, GameObject target)
		{
			if (target != null && !target.destroyed)
				target.SendMessage(message);
		}

		/// <summary>The nearest active object whose enabled box holds the pointer, in x and y.</summary>
		static GameObject UnderMouse()
		{
			Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			return objects.Where(o => o.activeInHierarchy)
				.SelectMany(o => o.components.OfType<BoxCollider>()).Where(c => c.enabled)
				.Where(c => { Bounds b = c.bounds; return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y; })
				.OrderBy(c => c.bounds.center.z).Select(c => c.gameObject).FirstOrDefault();
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// Only records the build index and loads no scene, unlike Unity.
		/// </summary>
		public static void LoadScene(int sceneBuildIndex) { Engine.Record("scene " + sceneBuildIndex); }
	}
}
