// Stand-in for the Unity player loop: the frame loop, the life cycle of components (Awake, OnEnable, Start,
// Update, LateUpdate, OnDisable, OnDestroy), coroutines, simulated time and scene loading. The host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; internal set; }
	}

	/// <summary>
	/// What the Unity player does between frames. The host registers scene builders, loads a scene and steps frames.
	/// </summary>
	public static class Engine
	{
		static readonly List<GameObject> gameObjects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Component> startQueue = new List<Component>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static string pendingScene;

		/// <summary>The fixed game time of one frame.</summary>
		public static float FrameStep = 1f / 30f;
		/// <summary>Exceptions thrown by game code during frames; like Unity, the frame goes on.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		public static string ActiveScene { get; private set; } = string.Empty;
		public static IEnumerable<GameObject> GameObjects { get { return gameObjects.Where(g => !g.destroyed).ToList(); } }

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		internal static void Register(GameObject go) { gameObjects.Add(go); }

		/// <summary>Runs frames of FrameStep until the given game time has passed.</summary>
		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Ceiling(seconds / FrameStep - 1e-4));
			for (int i = 0; i < frames; i++) Step(FrameStep);
		}

		public static void Step() { Step(FrameStep); }

		/// <summary>
		/// One frame. Input (a tap) is handled after the frame's pending Starts and before Update, as Unity's event
		/// system does.
		/// </summary>
		public static void Step(float dt, Action input = null)
		{
			Time.unscaledDeltaTime = dt;
			// deltaTime here is the step passed in, scaled by timeScale; in Unity it follows the
			// real duration of the frame and is capped by Time.maximumDeltaTime.
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			// This grows by the simulated frame time, not by wall-clock time as in Unity.
			Time.realtimeSinceStartup += dt;
			Time.frameCount++;

			RunStarts();
			input?.Invoke();
			// No FixedUpdate or physics step runs in this frame, unlike Unity's player loop.
			foreach (Behaviour b in Live<Behaviour>()) if (b.started) Call(b, "Update");
			foreach (Coroutine co in coroutines.ToList()) if (!co.done && Ready(co)) Advance(co);
			coroutines.RemoveAll(c => c.done);
			foreach (Behaviour b in Live<Behaviour>()) if (b.started) Call(b, "LateUpdate");
			foreach (var d in destroyQueue.Where(d => d.Value <= Time.time).ToList())
			{
				destroyQueue.Remove(d);
				DestroyNow(d.Key);
			}
			if (pendingScene != null) LoadPendingScene();
		}

		static List<T> Live<T>() where T : Behaviour
		{
			return gameObjects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).Where(b => b.enabled).ToList();
		}

		static void RunStarts()
		{
			while (startQueue.Count > 0)
			{
				Component c = startQueue[0];
				startQueue.RemoveAt(0);
				c.startQueued = false;
				if (c.started || c.destroyed || !((Behaviour)c).isActiveAndEnabled) continue;
				c.started = true;
				if (Call(c, "Start") is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
			}
		}

		internal static void Wake(Component c)
		{
			if (!(c is Behaviour b) || c.destroyed) return;
			if (!c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake");
			}
			if (b.enabled && b.gameObject.activeInHierarchy) EnabledChanged(b, true);
		}

		internal static void EnabledChanged(Behaviour b, bool on)
		{
			Call(b, on ? "OnEnable" : "OnDisable");
			if (on && !b.started && !b.startQueued)
			{
				b.startQueued = true;
				startQueue.Add(b);
			}
		}

		/// <summary>Called when a tree's active-in-hierarchy state flips.</summary>
		internal static void Activate(GameObject go, bool on)
		{
			if (go.destroyed || (on && !go.activeInHierarchy)) return;
			foreach (Component c in go.components.ToList())
			{
				if (on) Wake(c);
				else if (c is Behaviour b && c.awoken && b.enabled) Call(b, "OnDisable");
				if (!on && c is MonoBehaviour mb) StopCoroutines(mb);
			}
			foreach (Transform child in go.transform)
			{
				if (child.gameObject.activeSelf) Activate(child.gameObject, on);
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in coroutines) if (co.owner == owner) co.done = true;
		}

		static bool Ready(Coroutine co)
		{
			if (!co.owner || !co.owner.gameObject.activeInHierarchy)
			{
				co.done = true;
				return false;
			}
			switch (co.waitingFor)
			{
				case WaitForSeconds w: return Time.time >= w.until - 1e-5f;
				case Coroutine other: return other.done;
				default: return Time.frameCount > co.yieldFrame;
			}
		}

		/// <summary>Runs a coroutine to its next yield; a yielded IEnumerator runs nested and is waited for.</summary>
		internal static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					Report(e is TargetInvocationException t ? t.InnerException : e);
					co.done = true;
					return;
				}
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				object y = top.Current;
				co.waitingFor = y;
				co.yieldFrame = Time.frameCount;
				if (y is WaitForSeconds w) w.until = Time.time + w.seconds;
				else if (y is IEnumerator nested) { co.stack.Push(nested); co.waitingFor = null; continue; }
				else if (y is Coroutine other && (other.done || other == co)) continue;
				return;
			}
		}

		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			var key = (type, name, parameters);
			if (!methods.TryGetValue(key, out MethodInfo m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
				{
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
				}
				methods[key] = m;
			}
			return m;
		}

		static object Call(Component c, string method)
		{
			MethodInfo m = FindMethod(c.GetType(), method, 0);
			return m == null ? null : Call(c, m, null);
		}

		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Report(e.InnerException); return null; }
		}

		static void Report(Exception e)
		{
			Errors.Add(e);
			Console.Error.WriteLine("Exception in game code: " + e);
		}

		internal static void ScheduleDestroy(Object obj, float t)
		{
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform) DestroyNow(child.gameObject);
				bool active = go.activeInHierarchy;
				foreach (Component c in go.components.ToList()) DestroyComponent(c, active);
				go.transform.SetParentRaw(null);
				go.destroyed = true;
				gameObjects.Remove(go);
			}
			else if (obj is Component c && !(c is Transform))
			{
				DestroyComponent(c, c.gameObject.activeInHierarchy);
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c, bool active)
		{
			if (c is Behaviour b && c.awoken)
			{
				if (active && b.enabled) Call(b, "OnDisable");
				Call(b, "OnDestroy");
			}
			if (c is MonoBehaviour mb) StopCoroutines(mb);
			c.destroyed = true;
		}

		internal static void RequestScene(string name)
		{
			if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			pendingScene = name;
		}

		static void LoadPendingScene()
		{
			string name = pendingScene;
			pendingScene = null;
			foreach (GameObject go in gameObjects.ToList())
			{
				if (!go.destroyed && go.transform.parent == null && !go.keptOnLoad) DestroyNow(go);
			}
			ActiveScene = name;
			scenes[name]();
		}

		/// <summary>Destroys every object and forgets all pending work, as a fresh start of the player.</summary>
		public static void Reset()
		{
			pendingScene = null;
			foreach (GameObject go in gameObjects.ToList()) if (go.transform.parent == null) DestroyNow(go);
			gameObjects.Clear();
			coroutines.Clear();
			startQueue.Clear();
			destroyQueue.Clear();
			Errors.Clear();
			ActiveScene = string.Empty;
			Time.timeScale = 1f;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Loads at the end of the frame: every object not kept by DontDestroyOnLoad is destroyed and the scene is built.</summary>
		public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
	}
}
