// Plain stand-in for the engine's player loop, clock, input and log, not the real engine: the host (or a test) calls
// Player.Tick to run one frame; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The stand-in's own loop: Tick runs one frame (Starts, Updates, due Invokes, coroutines, then the
	/// deferred destroys and a pending scene load).</summary>
	public static class Player
	{
		internal class Invocation { public MonoBehaviour owner; public string methodName; public float due; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		internal static readonly HashSet<KeyCode> keysNow = new HashSet<KeyCode>(), keysNext = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string pendingScene;
		internal static bool inFrame;
		internal static int deferAwake;
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested { get; set; }
		internal static event Action Resetting;

		/// <summary>Makes Input.GetKeyDown(key) true during the next frame.</summary>
		public static void PressKey(KeyCode key) { keysNext.Add(key); }

		public static void Tick(float seconds)
		{
			Time.deltaTime = seconds;
			Time.now += seconds;
			Time.frameCount++;
			keysNow.Clear();
			keysNow.UnionWith(keysNext);
			keysNext.Clear();
			inFrame = true;
			try
			{
				foreach (MonoBehaviour b in Behaviours())
				{
					if (b.started || !b.awoken || !b.isActiveAndEnabled) continue;
					b.started = true;
					Call(b, "Start");
				}
				foreach (MonoBehaviour b in Behaviours()) if (b.started && b.isActiveAndEnabled) Call(b, "Update");
				foreach (Invocation i in invokes.ToArray())
				{
					if (i.due > Time.time) continue;
					invokes.Remove(i);
					if (i.owner) Call(i.owner, i.methodName);
				}
				foreach (Coroutine c in coroutines.ToArray())
					if (!c.done && c.owner && c.owner.gameObject.activeInHierarchy && c.lastFrame != Time.frameCount && c.Ready) c.Step();
				coroutines.RemoveAll(c => c.done || !c.owner || !c.owner.gameObject.activeInHierarchy);
			}
			finally
			{
				inFrame = false;
				foreach (Object o in destroyQueue.ToArray()) Object.DestroyImmediate(o);
				destroyQueue.Clear();
				keysNow.Clear();
			}
			if (pendingScene != null) LoadPendingScene();
		}

		/// <summary>Destroys every object and clears the clock, input, timers and coroutines (registered scenes stay).</summary>
		public static void Reset()
		{
			// Objects made by an OnDestroy go in the next pass.
			for (int pass = 0; pass < 10 && objects.Count > 0; pass++)
				foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) Object.DestroyImmediate(go);
			foreach (GameObject go in objects) go.destroyed = true;
			objects.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			invokes.Clear();
			pendingAwake.Clear();
			keysNow.Clear();
			keysNext.Clear();
			pendingScene = null;
			inFrame = false;
			deferAwake = 0;
			QuitRequested = false;
			Time.now = Time.deltaTime = Time.frameCount = 0;
			Random.generator = new System.Random();
			Resetting?.Invoke();
		}

		static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				foreach (Component c in go.components) if (c is MonoBehaviour b) list.Add(b);
			return list;
		}

		static void LoadPendingScene()
		{
			string name = pendingScene;
			pendingScene = null;
			if (!scenes.TryGetValue(name, out Action build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered.");
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keepOnLoad) Object.DestroyImmediate(go);
			deferAwake++;
			try { build(); }
			finally { EndDefer(); }
		}

		/// <summary>Ends a stretch (scene build, Instantiate) in which Awake waits; then the waiting behaviours on
		/// active objects wake.</summary>
		internal static void EndDefer()
		{
			if (--deferAwake > 0) return;
			MonoBehaviour[] waiting = pendingAwake.ToArray();
			pendingAwake.Clear();
			foreach (MonoBehaviour b in waiting) if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy) Wake(b);
		}

		/// <summary>Awake once (deferred while a scene or a clone is being built), then OnEnable when enabled.</summary>
		internal static void Wake(MonoBehaviour b)
		{
			if (!b.awoken)
			{
				if (deferAwake > 0) { pendingAwake.Add(b); return; }
				b.awoken = true;
				Call(b, "Awake");
			}
			if (b.isActiveAndEnabled) Call(b, "OnEnable");
		}

		/// <summary>Runs a change of activeSelf or parent, then Awake/OnEnable or OnDisable on what became active or
		/// inactive in the hierarchy (parents first).</summary>
		internal static void ChangeActivation(GameObject go, Action change)
		{
			List<GameObject> subtree = go.Subtree();
			var was = subtree.ConvertAll(g => g.activeInHierarchy);
			change();
			for (int i = 0; i < subtree.Count; i++)
			{
				GameObject g = subtree[i];
				if (g.activeInHierarchy == was[i]) continue;
				foreach (Component c in g.components.ToArray())
				{
					if (!(c is MonoBehaviour b) || b.destroyed) continue;
					if (was[i]) { if (b.awoken && b.enabled) Call(b, "OnDisable"); }
					else Wake(b);
				}
			}
		}

		/// <summary>Calls a message (with the argument when the method takes one); an exception is logged, as the engine
		/// does. False when the behaviour has no such method.</summary>
		internal static bool Call(MonoBehaviour b, string name, object arg = null, bool hasArg = false)
		{
			MethodInfo m = FindMethod(b.GetType(), name, hasArg);
			if (m == null) return false;
			try
			{
				object result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { arg });
				if (result is IEnumerator routine && b.go.activeInHierarchy) b.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return true;
		}

		/// <summary>The instance method of that name on the most derived type that declares one (any access).</summary>
		internal static MethodInfo FindMethod(Type type, string name, bool hasArg)
		{
			if (methods.TryGetValue((type, name, hasArg), out MethodInfo found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo other = null;
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition || m.GetParameters().Length > 1) continue;
					if ((m.GetParameters().Length == 1) == hasArg) found = m;
					else other = m;
				}
				found = found ?? other;
			}
			return methods[(type, name, hasArg)] = found;
		}
	}

	public static class Time
	{
		internal static double now;
		/// <summary>Game time: the seconds of all ticks, added up in double precision.</summary>
		public static float time { get { return (float)now; } }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Player.keysNow.Contains(key); }
	}

	public static class Application
	{
		public static void Quit() { Player.QuitRequested = true; }
		public static void OpenURL(string url) { Console.Out.WriteLine("[OpenURL] " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine(message); }
		public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Out.WriteLine("Error: " + message); }
		/// <summary>One line: the exception and the place it was thrown.</summary>
		public static void LogException(Exception e)
		{
			string trace = e.StackTrace ?? "";
			int end = trace.IndexOf('\n');
			LogError(e.GetType().Name + ": " + e.Message + " " + (end < 0 ? trace : trace.Substring(0, end)).Trim());
		}
	}
}
