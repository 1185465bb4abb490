// Stand-in for the Unity engine (UnityEngine): the frame loop, scenes, MonoBehaviour messages,
// coroutines, Time, Application and Debug. The host registers the scenes and drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(co);
			Engine.Step(co);
			return co;
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
		internal int resumeFrame;
		internal bool done;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// The engine's loop, driven by the host: one Frame() a call.
	public static class Engine
	{
		/// <summary>
		/// Every frame advances game time by exactly this much and runs FixedUpdate once, where
		/// Unity's frame time follows the real clock and it runs zero or more fixed steps a frame.
		/// </summary>
		public const float FrameTime = 0.02f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		public static List<string> errors = new List<string>();
		static List<Behaviour> awaiting;
		static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static int pendingScene = -1;

		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		// Clears everything: the scenes, the objects, the clock and the pointer.
		public static void Reset()
		{
			foreach (GameObject g in objects) g.Kill();
			objects.Clear();
			coroutines.Clear();
			errors.Clear();
			scenes.Clear();
			pendingScene = -1;
			Time.time = 0;
			Time.frameCount = 0;
			Time.timeScale = 1;
			Input.Reset();
			GUI.Reset();
			Physics.contacts.Clear();
		}

		// Runs a builder as a scene file would load: Awake comes after every object is made.
		public static void Build(Action build)
		{
			awaiting = new List<Behaviour>();
			build();
			var list = awaiting;
			awaiting = null;
			foreach (Behaviour b in list) if (!b.gameObject.prefab) Send(b, "Awake");
		}

		// Marks a template: it takes no part in the frame loop and is not found.
		public static void MakePrefab(GameObject g)
		{
			g.prefab = true;
			foreach (Transform child in g.transform.children) MakePrefab(child.gameObject);
		}

		public static void LoadScene(int index)
		{
			foreach (GameObject g in Live().Where(g => !g.transform.root.gameObject.keep).ToList()) g.Kill();
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].Key;
			Build(scenes[index].Value);
		}

		/// <summary>
		/// An unknown scene name throws here, where Unity only logs an error.
		/// </summary>
		internal static void Request(string name) { pendingScene = scenes.FindIndex(s => s.Key == name); if (pendingScene < 0) throw new ArgumentException("No scene " + name); }
		internal static void Request(int index) { pendingScene = index; }

		internal static IEnumerable<GameObject> Live()
		{
			objects.RemoveAll(g => g.destroyed);
			return objects.Where(g => !g.prefab).ToList();
		}

		static IEnumerable<MonoBehaviour> Running()
		{
			return Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
		}

		internal static void Created(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || c.gameObject.prefab) return;
			if (awaiting != null) awaiting.Add(b);
			else Send(b, "Awake");
		}

		public static void Frame()
		{
			foreach (MonoBehaviour b in Running())
				if (!b.started && !b.destroyed)
				{
					b.started = true;
					Send(b, "Main");
					Send(b, "Start");
				}
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			if (Time.timeScale > 0)
			{
				foreach (MonoBehaviour b in Running()) if (b.started) Send(b, "FixedUpdate");
				Physics.Step(FrameTime * Time.timeScale);
			}
			Input.Pick();
			foreach (MonoBehaviour b in Running()) if (b.started && !b.destroyed && b.enabled) Send(b, "Update");
			foreach (Coroutine co in coroutines.ToList())
				if (co.owner.destroyed) co.done = true;
				else if (Time.frameCount >= co.resumeFrame && Time.time >= co.resumeAt) Step(co);
			coroutines.RemoveAll(co => co.done);
			GUI.BeginFrame();
			foreach (MonoBehaviour b in Running()) if (b.started && !b.destroyed && b.enabled) Send(b, "OnGUI");
			GUI.EndFrame();
			Input.EndFrame();
			Time.frameCount++;
			if (pendingScene >= 0)
			{
				int scene = pendingScene;
				pendingScene = -1;
				LoadScene(scene);
			}
		}

		internal static void Step(Coroutine co)
		{
			if (!co.routine.MoveNext()) { co.done = true; return; }
			WaitForSeconds wait = co.routine.Current as WaitForSeconds;
			co.resumeAt = wait != null ? Time.time + wait.seconds : 0;
			// Anything yielded other than WaitForSeconds, a Coroutine included, waits just one
			// frame here; Unity waits for a yielded Coroutine to finish.
			co.resumeFrame = Time.frameCount + 1;
		}

		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		// Calls a script's message method by name where it has one, as Unity does.
		internal static void Send(Component c, string message, object arg = null)
		{
			string key = c.GetType().FullName + "." + message;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
				methods[key] = m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(x => x.Name == message && x.GetParameters().Length <= 1 && x.DeclaringType.Assembly != typeof(Engine).Assembly);
			if (m == null) return;
			object result;
			try { result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e)
			{
				// As in Unity: the exception is logged and the other scripts go on.
				errors.Add(c.GetType().Name + "." + message + ": " + e.InnerException);
				Debug.LogError(errors[errors.Count - 1]);
				return;
			}
			if (result is IEnumerator) ((MonoBehaviour)c).StartCoroutine((IEnumerator)result);
		}

		internal static void SendAll(GameObject g, string message, object arg = null)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				if (b.enabled && !b.destroyed) Send(b, message, arg);
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel(string name) { Engine.Request(name); }
		public static void LoadLevel(int index) { Engine.Request(index); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("ERROR: " + message); }
	}

	// What Unity's serializer gives a new component: empty instances for its public serializable fields.
	static class Serializer
	{
		internal static void FillDefaults(object c)
		{
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				// Unlike Unity's serializer, this fills in only strings, arrays, lists, GUIStyle
				// and GUIContent, not other serializable classes.
				if (f.GetValue(c) != null || f.IsInitOnly) continue;
				Type t = f.FieldType;
				if (t == typeof(string)) f.SetValue(c, string.Empty);
				else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
				else if (t == typeof(GUIStyle) || t == typeof(GUIContent) || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
			}
		}
	}
}
