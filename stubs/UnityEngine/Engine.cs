// Stand-in for the Unity engine (UnityEngine.dll): the player loop. The host (Player/) boots it,
// gives it the scene table and runs frames; each frame runs pending Starts, Update, Invoke,
// coroutines, LateUpdate, OnGUI, end-of-frame coroutines, then the destroys and the scene load
// that the frame asked for. Time advances by a fixed step a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal sealed class PendingInvoke
		{
			public readonly string method;
			public float due;
			public readonly float repeat;
			public PendingInvoke(string method, float due, float repeat) { this.method = method; this.due = due; this.repeat = repeat; }
		}

		sealed class PendingDestroy { public Object target; public float due; }

		static readonly List<GameObject> gameObjects = new List<GameObject>();
		static readonly List<PendingDestroy> destroys = new List<PendingDestroy>();
		static List<Behaviour> deferredAwake;
		static string pendingScene;
		static AsyncOperation pendingSceneOperation;

		/// <summary>Builds the named scene's objects (the host's scene table); false when it has none.</summary>
		public static Func<string, bool> SceneBuilder;
		/// <summary>Called once a frame before Update: where the host feeds its input.</summary>
		public static event Action BeforeFrame;
		public static string LoadedScene { get; private set; } = "";
		public static int LoadedSceneIndex { get; private set; }
		public static float FrameStep = 1f / 30f;

		public static IEnumerable<GameObject> AllGameObjects() { return gameObjects.Where(g => !g.destroyed).ToList(); }
		public static IEnumerable<GameObject> RootGameObjects() { return AllGameObjects().Where(g => g.transform.parent == null); }
		internal static void Register(GameObject go) { if (!Resources.creatingAsset) gameObjects.Add(go); else go.isAsset = true; }

		/// <summary>Builds scene objects: each gets the named root components, their serialized
		/// references filled with blank objects, then Awake/OnEnable run for all of them.</summary>
		public static GameObject CreateSceneObject(string name, params Type[] components)
		{
			GameObject go = GameObject.CreatePlaceholder(name);
			BuildAll(() => { foreach (Type t in components) AddComponent(go, t, true); });
			return go;
		}

		/// <summary>Runs a build, then Awake/OnEnable for every behaviour it made (as a scene load does).</summary>
		static void BuildAll(Action build)
		{
			bool outer = deferredAwake == null;
			if (outer) deferredAwake = new List<Behaviour>();
			try { build(); }
			finally { if (outer) RunDeferredAwake(); }
		}

		static void RunDeferredAwake()
		{
			List<Behaviour> list = deferredAwake;
			deferredAwake = null;
			foreach (Behaviour b in list) if (!b.destroyed && b.gameObject.activeInHierarchy) Awaken(b);
		}

		public static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t;
				try { t = a.GetType(name, false); } catch { continue; }
				if (t != null) return t;
			}
			// As in Unity, an engine class goes by its plain name too (GetComponent("BoxCollider")).
			return name.Contains(".") ? null : typeof(Engine).Assembly.GetType("UnityEngine." + name, false);
		}

		internal static bool CanMake(Type type)
		{
			return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface && type != typeof(Transform) && !type.ContainsGenericParameters;
		}

		internal static Component AddComponent(GameObject go, Type type, bool fill)
		{
			if (!CanMake(type)) { Debug.LogError("AddComponent: cannot add " + type); return null; }
			var c = (Component)Activator.CreateInstance(type, true);
			go.Attach(c);
			if (fill) Placeholders.Fill(c);
			if (c is Behaviour b && go.activeInHierarchy)
			{
				if (deferredAwake != null) deferredAwake.Add(b);
				else Awaken(b);
			}
			// A placeholder's component stands for one its prefab held: Unity woke that one when the
			// object was first active (an inactive list element made active and put away at once).
			else if (c is Behaviour held && fill && go.hasBeenActive) Awaken(held);
			return c;
		}

		/// <summary>Awake (once), then OnEnable when enabled.</summary>
		internal static void Awaken(Behaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				if (b is MonoBehaviour) Messages.Call(b, "Awake");
			}
			if (b.enabled && !b.enabledCalled && !b.destroyed && b.gameObject.activeInHierarchy)
			{
				b.enabledCalled = true;
				if (b is MonoBehaviour) Messages.Call(b, "OnEnable");
			}
		}

		static void Disable(Behaviour b)
		{
			if (!b.enabledCalled) return;
			b.enabledCalled = false;
			if (b is MonoBehaviour) Messages.Call(b, "OnDisable");
		}

		internal static void BehaviourEnabledChanged(Behaviour b)
		{
			if (b.owner == null || !b.owner.activeInHierarchy) return;
			if (b.enabled) Awaken(b); else Disable(b);
		}

		internal static void HierarchyActivationChanged(GameObject go, bool nowActive)
		{
			foreach (GameObject g in Subtree(go))
			{
				if (nowActive && !g.activeInHierarchy) continue;
				if (nowActive) g.hasBeenActive = true;
				foreach (Component c in g.components.ToList())
				{
					if (!(c is Behaviour b) || c.destroyed) continue;
					if (nowActive) Awaken(b);
					else
					{
						Disable(b);
						if (b is MonoBehaviour mb) mb.StopAllCoroutines();
					}
				}
			}
		}

		internal static IEnumerable<GameObject> Subtree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform.children.ToList())
				foreach (GameObject g in Subtree(child.gameObject)) yield return g;
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			destroys.Add(new PendingDestroy { target = obj, due = Time.time + delay });
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (GameObject g in Subtree(go).Reverse().ToList())
				{
					foreach (Component c in g.components.ToList()) DestroyComponent(c, true);
					g.OnEngineDestroy();
				}
				go.transform.SetParentQuiet(null);
				gameObjects.RemoveAll(g => g.destroyed);
			}
			else if (obj is Transform t) DestroyNow(t.gameObject);
			else if (obj is Component comp) DestroyComponent(comp, false);
			else obj.OnEngineDestroy();
		}

		static void DestroyComponent(Component c, bool withObject)
		{
			if (c.destroyed) return;
			if (c is Behaviour b)
			{
				if (b.enabledCalled && b.owner.activeInHierarchy) Disable(b);
				if (b is MonoBehaviour mb) { mb.StopAllCoroutines(); mb.CancelInvoke(); }
				if (b.awoken && b is MonoBehaviour) Messages.Call(b, "OnDestroy");
			}
			c.OnEngineDestroy();
			if (!withObject) c.owner.components.Remove(c);
		}

		internal static void LoadScene(string name, AsyncOperation operation)
		{
			pendingScene = name;
			pendingSceneOperation = operation;
		}

		/// <summary>Destroys every object, kept ones too, and drops pending work (a fresh start).</summary>
		public static void Reset()
		{
			foreach (GameObject root in RootGameObjects().ToList()) DestroyNow(root);
			destroys.Clear();
			pendingScene = null;
			pendingSceneOperation = null;
			LoadedScene = "";
		}

		/// <summary>Loads a scene at once (the host's first scene).</summary>
		public static void LoadSceneNow(string name)
		{
			foreach (GameObject root in RootGameObjects().Where(r => !r.dontDestroyOnLoad).ToList()) DestroyNow(root);
			LoadedScene = name;
			LoadedSceneIndex++;
			bool built = false;
			BuildAll(() => built = SceneBuilder != null && SceneBuilder(name));
			if (!built) Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
			// Unity passes OnLevelWasLoaded the scene's build index; here LoadedSceneIndex rises
			// by one on each load and Reset does not clear it, so the first load gives 1 and the
			// second 2, whichever scenes they are.
			foreach (MonoBehaviour mb in Behaviours()) Messages.Call(mb, "OnLevelWasLoaded", LoadedSceneIndex);
		}

		static List<MonoBehaviour> Behaviours()
		{
			return AllGameObjects().Where(g => g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => !m.destroyed && m.enabled).ToList();
		}

		/// <summary>Runs one frame of the player loop.</summary>
		public static void RunFrame()
		{
			Time.Advance(FrameStep);
			Input.NextFrame();
			WWW.SettlePending();
			BeforeFrame?.Invoke();
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (mb.started || mb.destroyed || !mb.isActiveAndEnabled) continue;
				mb.started = true;
				Messages.Call(mb, "Start");
			}
			foreach (MonoBehaviour mb in Behaviours()) if (mb.started && mb.isActiveAndEnabled) Messages.Call(mb, "Update");
			foreach (MonoBehaviour mb in AllGameObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList()) RunInvokes(mb);
			RunCoroutines(false);
			foreach (MonoBehaviour mb in Behaviours()) if (mb.started && mb.isActiveAndEnabled) Messages.Call(mb, "LateUpdate");
			GUIHost.RunFrame();
			RunCoroutines(true);
			foreach (PendingDestroy d in destroys.Where(d => d.due <= Time.time).ToList())
			{
				destroys.Remove(d);
				DestroyNow(d.target);
			}
			if (pendingScene != null && (pendingSceneOperation == null || pendingSceneOperation.allowSceneActivation))
			{
				string name = pendingScene;
				AsyncOperation op = pendingSceneOperation;
				pendingScene = null;
				LoadSceneNow(name);
				if (op != null) op.Complete();
			}
			Time.EndFrame();
		}

		static void RunInvokes(MonoBehaviour mb)
		{
			if (mb.destroyed) return;
			foreach (PendingInvoke inv in mb.invokes.ToList())
			{
				if (inv.due > Time.time || !mb.invokes.Contains(inv)) continue;
				if (inv.repeat > 0f) inv.due += inv.repeat; else mb.invokes.Remove(inv);
				Messages.Call(mb, inv.method);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(owner, routine, methodName);
			owner.coroutines.Add(co);
			Step(co);
			return co;
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			object w = co.waitingOn;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (w == null) return true;
			if (w is WaitForSeconds) return Time.time >= co.waitUntil;
			if (w is Coroutine c) return c.finished;
			if (w is WWW www) return www.isDone;
			if (w is AsyncOperation op) return op.isDone;
			return true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (MonoBehaviour mb in AllGameObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
				foreach (Coroutine co in mb.coroutines.ToList())
					if (!co.finished && (endOfFrame || co.startedFrame != Time.frameCount) && Ready(co, endOfFrame)) Step(co);
		}

		static void Step(Coroutine co)
		{
			co.startedFrame = Time.frameCount;
			while (!co.finished && co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e);
					Finish(co);
					return;
				}
				if (co.finished) return;
				if (!more) { co.stack.Pop(); continue; }
				object current = top.Current;
				if (current is IEnumerator nested) { co.stack.Push(nested); continue; }
				if (current is WaitForSeconds s) co.waitUntil = Time.time + s.seconds;
				co.waitingOn = current;
				return;
			}
			Finish(co);
		}

		static void Finish(Coroutine co)
		{
			co.finished = true;
			co.owner.coroutines.Remove(co);
		}
	}
}
