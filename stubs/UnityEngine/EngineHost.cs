// Stand-in for Unity's player loop, outside Unity's API: the host runs frames and resets the engine through EngineHost.
// It calls the scripts' event methods by name, runs coroutines and carries out deferred Destroy; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		public const float DeltaTime = 0.02f;

		// Where Debug.Log* lines go.
		public static Action<string> LogSink = Console.WriteLine;

		// Other stand-ins clear their own state here.
		public static event Action ResetHooks;

		public static bool QuitRequested { get; internal set; }

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();	// live, Transforms excepted, in creation order
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static Touch[] touches = new Touch[0];
		internal static bool mouseUp;
		internal static int frame;
		static readonly List<MonoBehaviour> awoken = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static Touch[] nextTouches = new Touch[0];
		static bool nextMouseUp, inFrame;

		// 1 Start, 2 FixedUpdate, 3 Update, 4 coroutines (null, WaitForSeconds, nested), animators, 5 LateUpdate,
		// 6 coroutines waiting for WaitForEndOfFrame, 7 deferred Destroy, 8 Time.time += DeltaTime.
		public static void Frame()
		{
			touches = nextTouches;
			mouseUp = nextMouseUp;
			inFrame = true;
			try
			{
				for (bool again = true; again; )
				{
					again = false;
					foreach (MonoBehaviour b in pendingStart.ToArray())
					{
						if (b.destroyed) pendingStart.Remove(b);
						if (b.destroyed || !b.isActiveAndEnabled) continue;
						pendingStart.Remove(b);
						b.mbStarted = true;
						Send(b, "Start");
						again = true;
					}
				}
				Call("FixedUpdate");
				Call("Update");
				Resume(false);
				foreach (Component c in components.ToArray())
				{
					Animator a = c as Animator;
					if ((object)a != null && a.isActiveAndEnabled) a.Advance();
				}
				Call("LateUpdate");
				Resume(true);
				while (pendingDestroy.Count > 0)
				{
					Object[] list = pendingDestroy.ToArray();
					pendingDestroy.Clear();
					foreach (Object o in list) DestroyNow(o);
				}
			}
			finally
			{
				inFrame = false;
				frame++;
			}
		}

		// Destroys every object at once (no OnDestroy) and clears all engine state.
		public static void Reset()
		{
			foreach (GameObject g in AllObjects())
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			foreach (Coroutine c in coroutines) c.done = true;
			roots.Clear();
			components.Clear();
			assets.Clear();
			awoken.Clear();
			pendingStart.Clear();
			coroutines.Clear();
			pendingDestroy.Clear();
			touches = nextTouches = new Touch[0];
			mouseUp = nextMouseUp = false;
			frame = 0;
			inFrame = false;
			QuitRequested = false;
			Screen.Reset();
			Application.targetFrameRate = -1;
			QualitySettings.Reset();
			if (ResetHooks != null) ResetHooks();
		}

		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour b in awoken.ToArray())
				if (!b.destroyed && b.gameObject.activeInHierarchy) Send(b, "OnApplicationPause", paused);
		}

		public static void SetInput(Touch[] touches, bool mouseButtonUp)
		{
			nextTouches = touches == null ? new Touch[0] : (Touch[])touches.Clone();
			nextMouseUp = mouseButtonUp;
		}

		public static void Register(string path, Object asset) { assets[path] = asset; }

		// Scene roots in order, each hierarchy depth-first, inactive objects included (a snapshot).
		public static IEnumerable<GameObject> AllObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject g in roots) Collect(g, list);
			return list;
		}

		static void Collect(GameObject g, List<GameObject> list)
		{
			list.Add(g);
			foreach (Transform t in g.transform.children) Collect(t.gameObject, list);
		}

		// ---- life cycle ----

		// Brings a behaviour in line with its object's state: Awake the first time it is active in the hierarchy, then
		// OnEnable/OnDisable when "enabled and active" changes; coroutines stop while the object is inactive.
		internal static void Refresh(MonoBehaviour b)
		{
			if (b.destroyed || (object)b.gameObject == null) return;
			bool active = b.gameObject.activeInHierarchy;
			if (active && !b.mbAwake)
			{
				b.mbAwake = true;
				awoken.Add(b);
				pendingStart.Add(b);
				Send(b, "Awake");
				active = !b.destroyed && b.gameObject.activeInHierarchy;
			}
			bool on = active && b.enabled;
			if (b.mbAwake && on != b.mbEnabled)
			{
				b.mbEnabled = on;
				Send(b, on ? "OnEnable" : "OnDisable");
			}
			if (!active) Stop(b);
		}

		// The object and its subtree, depth-first.
		internal static void Refresh(GameObject g)
		{
			foreach (Component c in g.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if ((object)b != null) Refresh(b);
			}
			foreach (Transform t in g.transform.children.ToArray()) Refresh(t.gameObject);
		}

		static void Call(string name)
		{
			foreach (MonoBehaviour b in awoken.ToArray())
				if (b.mbStarted && b.isActiveAndEnabled) Send(b, name);
		}

		// An event method by name: any access, declared in the class or a base class, parameterless
		// (OnApplicationPause takes a bool). A Start that returns IEnumerator runs as a coroutine.
		static void Send(MonoBehaviour b, string name, params object[] args)
		{
			Type t = b.GetType();
			MethodInfo m;
			if (!methods.TryGetValue((t, name), out m))
			{
				Type[] types = args.Length == 0 ? Type.EmptyTypes : new[] { typeof(bool) };
				for (Type x = t; m == null && x != null && x != typeof(MonoBehaviour); x = x.BaseType)
					m = x.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, types, null);
				methods[(t, name)] = m;
			}
			if (m == null) return;
			IEnumerator routine = Invoke(b, m, args.Length == 0 ? null : args) as IEnumerator;
			if (routine != null && name == "Start") b.StartCoroutine(routine);
		}

		// As Unity, an exception in a script is logged and the frame goes on.
		internal static object Invoke(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (Exception e) { LogException(e); return null; }
		}

		static void LogException(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			string trace = e.StackTrace ?? "";
			int nl = trace.IndexOf('\n');
			Debug.LogError(e.GetType().Name + ": " + e.Message + " " + (nl < 0 ? trace : trace.Substring(0, nl)).Trim());
		}

		// ---- coroutines ----

		internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine, Coroutine parent)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine, parent = parent };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			c.frame = inFrame ? frame : frame - 1;	// started between frames: resumes in the next frame
			object y;
			try
			{
				if (!c.routine.MoveNext())
				{
					c.done = true;
					// A finished nested routine resumes the one waiting for it at once.
					Coroutine p = c.parent;
					if ((object)p != null && !p.done && p.wait == c) Step(p);
					return;
				}
				y = c.routine.Current;
			}
			catch (Exception e)
			{
				LogException(e);
				c.done = true;
				return;
			}
			if (c.done) return;
			c.wait = y;
			WaitForSeconds w = y as WaitForSeconds;
			if (w != null) c.resumeAt = Time.time + w.seconds;
			else if (y is IEnumerator) c.wait = Run(c.owner, (IEnumerator)y, c);
			else if (y is Coroutine) ((Coroutine)y).parent = c;
		}

		// Anything yielded other than WaitForSeconds, WaitForEndOfFrame or a running coroutine waits one frame.
		static void Resume(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || (c.wait is WaitForEndOfFrame) != endOfFrame) continue;
				if (!endOfFrame)
				{
					if (c.frame >= frame) continue;
					if (c.wait is WaitForSeconds && Time.time + 1e-4f < c.resumeAt) continue;
					Coroutine n = c.wait as Coroutine;
					if ((object)n != null && !n.done) continue;
				}
				Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void Stop(MonoBehaviour b)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner == (object)b) c.done = true;
		}

		// ---- destroy ----

		internal static void DestroyLater(Object o)
		{
			if ((object)o != null && !o.destroyed && !pendingDestroy.Contains(o)) pendingDestroy.Add(o);
		}

		// OnDisable and OnDestroy of behaviours that were awake, then removal; a GameObject takes its subtree along.
		internal static void DestroyNow(Object o)
		{
			if ((object)o == null || o.destroyed) return;
			GameObject g = o as GameObject;
			if (o is Transform)
			{
				Debug.LogError("Can't destroy Transform component of '" + o.name + "'. Destroy the game object instead.");
				return;
			}
			if ((object)g != null)
			{
				List<GameObject> all = new List<GameObject>();
				Collect(g, all);
				foreach (GameObject x in all)
					foreach (Component c in x.components.ToArray()) Ending(c as MonoBehaviour, "OnDisable");
				foreach (GameObject x in all)
					foreach (Component c in x.components.ToArray()) Ending(c as MonoBehaviour, "OnDestroy");
				Transform p = g.transform.m_Parent;
				if ((object)p != null) p.children.Remove(g.transform);
				else roots.Remove(g);
				foreach (GameObject x in all)
				{
					x.destroyed = true;
					foreach (Component c in x.components) Gone(c);
				}
			}
			else if (o is Component)
			{
				Component c = (Component)o;
				Ending(c as MonoBehaviour, "OnDisable");
				Ending(c as MonoBehaviour, "OnDestroy");
				if ((object)c.gameObject != null) c.gameObject.components.Remove(c);
				Gone(c);
			}
			else o.destroyed = true;
			components.RemoveAll(c => c.destroyed);
			awoken.RemoveAll(b => b.destroyed);
		}

		static void Ending(MonoBehaviour b, string name)
		{
			if ((object)b == null || b.destroyed) return;
			if (name == "OnDisable" && b.mbEnabled)
			{
				b.mbEnabled = false;
				Send(b, name);
			}
			else if (name == "OnDestroy" && b.mbAwake) Send(b, name);
		}

		static void Gone(Component c)
		{
			c.destroyed = true;
			MonoBehaviour b = c as MonoBehaviour;
			if ((object)b != null) Stop(b);
		}
	}
}
