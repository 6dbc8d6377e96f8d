// Stand-in for the Unity engine, not Unity's own code: the frame loop, coroutines, levels, time,
// input, screen and saved settings; Host is the side that the example and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host program's side: levels, input and frames.</summary>
	public static class Host
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		internal static List<(Object obj, float at)> destroys = new List<(Object, float)>();
		internal static List<(string name, Action build)> levels = new List<(string, Action)>();
		internal static string pendingLevel;
		internal static double now, fixedNow;
		static List<Routine> routines = new List<Routine>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int frame;
		static GameObject hover;

		class Routine { public MonoBehaviour owner; public IEnumerator body; public double at; public int frame; }

		/// <summary>Registers a level; its index is the order of registration.</summary>
		public static void Level(string name, Action build) => levels.Add((name, build));

		/// <summary>Keeps the object out of the scene: it is only copied.</summary>
		public static GameObject Prefab(GameObject g)
		{
			g.prefab = true;
			return g;
		}

		/// <summary>Clears the scene, the levels, time, input and the saved settings.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.ToList())
				Remove(g);
			objects.Clear(); components.Clear(); destroys.Clear(); routines.Clear(); levels.Clear();
			pendingLevel = null; now = fixedNow = 0; frame = 0; hover = null;
			Time.captureFramerate = 0; Time.fixedDeltaTime = 0.02f;
			Input.keys.Clear(); Input.held = Input.down = false;
			Screen.width = 960; Screen.height = 640;
			PlayerPrefs.DeleteAll();
			Physics.Reset();
		}

		public static void Mouse(float x, float y) => Input.mousePosition = new Vector3(x, y, 0);
		public static void Button(bool down)
		{
			Input.down = down && !Input.held;
			Input.held = down;
		}
		public static void Key(string name, bool down)
		{
			if (down) Input.keys.Add(name); else Input.keys.Remove(name);
		}
		/// <summary>The left button goes down at the screen point for one frame, then up for one.</summary>
		public static void Click(float x, float y)
		{
			Mouse(x, y);
			Button(true);
			Frame();
			Button(false);
			Frame();
		}
		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--)
				Frame();
		}

		/// <summary>One frame, in Unity's order.</summary>
		public static void Frame()
		{
			frame++;
			now += Time.deltaTime;
			Wake();
			for (int i = 0; i < components.Count; i++)
				if (components[i] is MonoBehaviour b && b.awoken && !b.started && b.enabled && Here(b))
				{
					b.started = true;
					Call(b, "Start", null);
				}
			while (fixedNow + Time.fixedDeltaTime <= now + 1e-6)
			{
				fixedNow += Time.fixedDeltaTime;
				Time.inFixed = true;
				Send("FixedUpdate", b => true);
				Physics.Step();
				Time.inFixed = false;
			}
			MouseOver();
			Send("Update", b => true);
			foreach (Routine r in routines.ToList())
				if (r.owner.dead || !r.owner.gameObject.activeInHierarchy)
					routines.Remove(r);
				else if (r.frame < frame && now >= r.at - 1e-4)
					Step(r);
			// Only FixedUpdate, Update, OnPreCull and OnGUI are ever sent. This stub never sends
			// LateUpdate, unlike Unity, which calls it after Update each frame.
			Send("OnPreCull", b => b.camera);
			// OnGUI runs once a frame here. Unity calls it at least twice a frame (layout and
			// repaint) and again for input events.
			Send("OnGUI", b => true);
			foreach (var d in destroys.Where(d => d.at <= now + 1e-4).ToList())
			{
				destroys.Remove(d);
				Remove(d.obj);
			}
			if (pendingLevel != null)
				LoadNow();
			Input.down = false;
		}

		internal static bool Here(Component c) => !c.dead && c.gameObject.inScene && c.gameObject.activeInHierarchy;
		internal static IEnumerable<GameObject> Live() => objects.Where(g => g.inScene && g.activeInHierarchy);
		internal static IEnumerable<T> Scene<T>() where T : Component => components.OfType<T>().Where(Here).ToList();

		/// <summary>Awake for every component that has come into the scene since the last call.</summary>
		internal static void Wake()
		{
			for (int i = 0; i < components.Count; i++)
				if (!components[i].awoken && Here(components[i]))
				{
					components[i].awoken = true;
					components[i].Wake();
				}
		}

		static void Send(string message, Func<MonoBehaviour, bool> which)
		{
			foreach (MonoBehaviour b in Scene<MonoBehaviour>().Where(b => b.started && b.enabled && which(b)))
				if (Here(b))
					Call(b, message, null);
		}

		/// <summary>
		/// Only OnMouseEnter and OnMouseExit are sent here. Unity also sends OnMouseOver,
		/// OnMouseDown, OnMouseUp and OnMouseDrag.
		/// </summary>
		static void MouseOver()
		{
			GameObject under = null;
			if (Camera.main && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
				under = hit.collider.gameObject;
			if (under == hover)
				return;
			if (hover)
				hover.SendMessage("OnMouseExit");
			hover = under;
			if (under)
				under.SendMessage("OnMouseEnter");
		}

		internal static MethodInfo Method(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
				methods[(type, name)] = m;
			}
			return m;
		}

		/// <summary>A message: found by name at any visibility; one that returns IEnumerator runs as a coroutine.</summary>
		internal static void Call(MonoBehaviour b, string name, object arg)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null)
				return;
			try
			{
				if (m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }) is IEnumerator e)
					b.StartCoroutine(e);
			}
			catch (TargetInvocationException ex)
			{
				Console.Error.WriteLine(b.GetType().Name + "." + name + ": " + ex.InnerException);
			}
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
			return new Coroutine();
		}

		static void Step(Routine r)
		{
			r.frame = frame;
			bool more = false;
			try { more = r.body.MoveNext(); }
			catch (Exception ex) { Console.Error.WriteLine(r.owner.GetType().Name + " coroutine: " + ex); }
			if (!more)
				routines.Remove(r);
			else
				r.at = r.body.Current is WaitForSeconds w ? now + w.seconds : 0;
		}

		internal static void Remove(Object o)
		{
			if (o.dead)
				return;
			if (o is GameObject g)
			{
				foreach (Transform child in g.transform.children.ToList())
					Remove(child.gameObject);
				foreach (Component c in g.components.ToList())
					Remove(c);
				g.destroyed = true;
				objects.Remove(g);
				g.own.parent?.children.Remove(g.own);
			}
			else if (o is Component c && !(c is Transform))
			{
				// Removal sends OnDisable but never OnDestroy, which Unity sends to a destroyed
				// behaviour.
				if (c is MonoBehaviour b && b.enabled && b.awoken && Here(b))
					Call(b, "OnDisable", null);
				c.destroyed = true;
				components.Remove(c);
				c.gameObject.components.Remove(c);
			}
		}

		static void LoadNow()
		{
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject g in objects.Where(g => g.transform.parent is null).ToList())
				Remove(g);
			destroys.Clear();
			Application.loadedLevelName = name;
			levels.First(l => l.name == name).build();
		}

		internal static Type TypeNamed(string name) =>
			AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetTypes().FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t))).First(t => t != null);
	}

	public static class Time
	{
		internal static bool inFixed;
		public static int captureFramerate;
		public static float fixedDeltaTime = 0.02f;
		public static float time => (float)(inFixed ? Host.fixedNow : Host.now);
		/// <summary>1/captureFramerate when it is set, else 1/30; inside FixedUpdate, the fixed step.</summary>
		public static float deltaTime => inFixed ? fixedDeltaTime : captureFramerate > 0 ? 1f / captureFramerate : 1f / 30;
	}

	public static class Input
	{
		internal static bool down, held;
		internal static HashSet<string> keys = new HashSet<string>();
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Only the left button (0) can be down in this stub. Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButton(int button) => button == 0 && held;
		public static bool GetKey(string name) => keys.Contains(name);
	}

	public static class Screen
	{
		/// <summary>
		/// These are writable fields fixed at 960 by 640 until changed. In Unity they are read-only
		/// and follow the real screen.
		/// </summary>
		public static int width = 960, height = 640;
	}

	public enum iPhoneGeneration { Unknown, iPad1Gen }

	public static class iPhoneSettings
	{
		public static iPhoneGeneration generation = iPhoneGeneration.Unknown;
	}

	public static class QualitySettings
	{
		public static int vSyncCount;
	}

	public static class Application
	{
		/// <summary>
		/// The value is stored but ignored, and frame length comes only from Time.captureFramerate.
		/// Unity caps the frame rate at this value.
		/// </summary>
		public static int targetFrameRate;
		public static string loadedLevelName = "";
		/// <summary>The level is loaded at the end of the frame; the old level's objects go then.</summary>
		public static void LoadLevel(int index) => Host.pendingLevel = Host.levels[index].name;
		public static void LoadLevel(string name) => Host.pendingLevel = name;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values are kept in memory only and are gone when the process ends, whereas Unity writes
		/// PlayerPrefs to disk.
		/// </summary>
		static Dictionary<string, object> values = new Dictionary<string, object>();
		public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static void SetFloat(string key, float value) => values[key] = value;
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteAll() => values.Clear();
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}
}
