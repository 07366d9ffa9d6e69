// Stand-in for the Unity player's core (the engine is not available here): scenes' object lists, the lifecycle
// messages (Awake/OnEnable/Start/Update/…/OnDestroy), destruction at the end of the frame, and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.StandIn
{
	// A loaded (or loading) scene: its root objects. live = its objects get lifecycle calls.
	internal sealed class SceneData
	{
		static int s_NextHandle;
		internal readonly int handle = ++s_NextHandle;
		internal string name;
		internal int buildIndex = -1;
		internal readonly List<GameObject> roots = new List<GameObject>();
		internal bool live, isLoaded;
	}

	internal static class Engine
	{
		internal static readonly List<SceneData> Scenes = new List<SceneData>();
		internal static SceneData ActiveScene;
		static SceneData s_DontDestroy;
		internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
		static readonly List<(Object obj, float due)> s_PendingDestroy = new List<(Object, float)>();
		internal static bool QuitRequested;
		static bool s_QuitSent;

		internal static SceneData DontDestroyScene => s_DontDestroy ??= new SceneData { name = "DontDestroyOnLoad", live = true, isLoaded = true };

		internal static SceneData ActiveSceneForNewObjects()
		{
			if (ActiveScene == null)
			{
				ActiveScene = new SceneData { name = "Untitled", live = true, isLoaded = true };
				Scenes.Add(ActiveScene);
			}
			return ActiveScene;
		}

		internal static void AddRoot(GameObject go, SceneData scene)
		{
			go.m_Scene = scene;
			if (scene != null && !scene.roots.Exists(g => ReferenceEquals(g, go))) scene.roots.Add(go);
		}
		internal static void MoveRoot(GameObject go, SceneData scene)
		{
			go.m_Scene?.roots.RemoveRef(go);
			AddRoot(go, scene);
			Refresh(go);
		}

		internal static IEnumerable<GameObject> LiveRoots()
		{
			var list = new List<GameObject>();
			foreach (SceneData s in Scenes) if (s.live) list.AddRange(s.roots);
			if (s_DontDestroy != null) list.AddRange(s_DontDestroy.roots);
			return list.Where(g => !g.m_Destroyed);
		}

		// Live objects (active only unless includeInactive) or their components of the given type, in hierarchy order.
		internal static IEnumerable<Object> FindLive(Type type, bool includeInactive)
		{
			foreach (GameObject root in LiveRoots())
				foreach (GameObject go in root.Walk(includeInactive))
				{
					if (type.IsInstanceOfType(go)) yield return go;
					foreach (Component c in go.m_Components.ToArray())
						if (!c.m_Destroyed && type.IsInstanceOfType(c)) yield return c;
				}
		}

		// Brings every behaviour below go in line with its object's state: Awake the first time the object is
		// active in a live scene, OnEnable/OnDisable as "active and enabled" changes; coroutines end when the object goes inactive.
		internal static void Refresh(GameObject go)
		{
			if (go == null || go.m_Destroyed) return;
			RefreshTree(go.m_Transform);
		}
		static void RefreshTree(Transform t)
		{
			GameObject g = t.m_GameObject;
			if (g.m_Destroyed) return;
			foreach (Component c in g.m_Components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.m_Destroyed) continue;
				if (!mb.m_Awoken && g.activeInHierarchy)
				{
					mb.m_Awoken = true;
					Messages.Call(mb, "Awake");
				}
				if (mb.m_Destroyed) continue;
				bool active = g.activeInHierarchy;
				bool want = active && mb.m_Enabled && mb.m_Awoken;
				if (want && !mb.m_EnabledCalled) { mb.m_EnabledCalled = true; Messages.Call(mb, "OnEnable"); }
				else if (!want && mb.m_EnabledCalled) { mb.m_EnabledCalled = false; Messages.Call(mb, "OnDisable"); }
				if (!active && mb.m_Coroutines.Count > 0) Coroutines.Stop(mb, c2 => true);
			}
			foreach (Transform child in t.m_Children.ToArray()) if (child.m_Parent == t) RefreshTree(child);
		}

		// ---- destruction ----
		internal static void ScheduleDestroy(Object obj, float delay)
		{
			s_PendingDestroy.Add((obj, delay > 0 ? Time.time + delay : float.NegativeInfinity));
		}
		internal static void ProcessDestroys()
		{
			for (int i = 0; i < s_PendingDestroy.Count; i++)
			{
				var (obj, due) = s_PendingDestroy[i];
				if (due > Time.time) continue;
				s_PendingDestroy.RemoveAt(i--);
				DestroyNow(obj);
			}
		}
		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go)
			{
				var all = go.Walk(true).ToList();
				foreach (GameObject g in all) foreach (Component c in g.m_Components.ToArray()) if (c is MonoBehaviour mb) EndBehaviour(mb);
				foreach (GameObject g in all)
				{
					foreach (Component c in g.m_Components) c.m_Destroyed = true;
					g.m_Destroyed = true;
				}
				Transform t = go.m_Transform;
				if (t.m_Parent != null) t.m_Parent.m_Children.RemoveRef(t);
				else go.m_Scene?.roots.RemoveRef(go);
			}
			else if (obj is Component comp)
			{
				if (comp is MonoBehaviour mb) EndBehaviour(mb);
				comp.m_Destroyed = true;
				comp.m_GameObject?.m_Components.RemoveRef(comp);
			}
			else obj.m_Destroyed = true;
		}
		static void EndBehaviour(MonoBehaviour mb)
		{
			if (mb.m_DestroyCalled) return;
			mb.m_DestroyCalled = true;
			if (mb.m_EnabledCalled) { mb.m_EnabledCalled = false; Messages.Call(mb, "OnDisable"); }
			Coroutines.Stop(mb, c => true);
			if (mb.m_Awoken) Messages.Call(mb, "OnDestroy");
			Behaviours.RemoveRef(mb);
		}

		// ---- the frame ----
		// FixedUpdate → physics → WaitForFixedUpdate → mouse messages → Update → coroutines → LateUpdate
		// → WaitForEndOfFrame → pending Destroy.
		internal static void Frame()
		{
			Time.BeginFrame();
			Input.BeginFrame();
			SceneManagement.SceneManager.ProcessPending();
			RunStarts();
			// FixedUpdate and the 2D physics step run exactly once per frame here, with physics
			// advanced by fixedDeltaTime times timeScale, whereas Unity runs as many fixed steps
			// as the elapsed time calls for, which can be none or several in one frame.
			Time.s_InFixedStep = true;
			Broadcast("FixedUpdate");
			Physics2D.Step(Time.fixedDeltaTime * Time.timeScale);
			Time.s_InFixedStep = false;
			Coroutines.Resume(Coroutines.Phase.FixedUpdate);
			Input.SendMouseMessages();
			RunStarts();
			Broadcast("Update");
			Coroutines.Resume(Coroutines.Phase.Update);
			Broadcast("LateUpdate");
			Coroutines.Resume(Coroutines.Phase.EndOfFrame);
			ProcessDestroys();
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in Behaviours.ToArray())
			{
				if (mb.m_Started || !mb.m_EnabledCalled || mb.m_Destroyed) continue;
				mb.m_Started = true;
				if (Messages.Call(mb, "Start") is IEnumerator e && mb.m_GameObject.activeInHierarchy) Coroutines.Start(mb, e);
			}
		}

		internal static void Broadcast(string message, params object[] args)
		{
			foreach (MonoBehaviour mb in Behaviours.ToArray())
				if (mb.m_Started && mb.m_EnabledCalled && !mb.m_Destroyed) Messages.Call(mb, message, args);
		}

		internal static void SendApplicationPause(bool paused)
		{
			foreach (MonoBehaviour mb in Behaviours.ToArray())
				if (mb.m_Awoken && mb.m_EnabledCalled && !mb.m_Destroyed) Messages.Call(mb, "OnApplicationPause", paused);
		}
		internal static void SendApplicationQuit()
		{
			if (s_QuitSent) return;
			s_QuitSent = true;
			foreach (MonoBehaviour mb in Behaviours.ToArray())
				if (mb.m_Awoken && !mb.m_Destroyed) Messages.Call(mb, "OnApplicationQuit");
		}

		internal static void Reset()
		{
			// Silently: no game code runs while the stand-in is cleared.
			var roots = Scenes.SelectMany(s => s.roots).Concat(s_DontDestroy?.roots ?? new List<GameObject>()).ToList();
			foreach (GameObject r in roots) foreach (GameObject g in r.Walk(true).ToList()) { foreach (Component c in g.m_Components) c.m_Destroyed = true; g.m_Destroyed = true; }
			Scenes.Clear(); ActiveScene = null; s_DontDestroy = null;
			Behaviours.Clear(); s_PendingDestroy.Clear(); Coroutines.Clear();
			QuitRequested = false; s_QuitSent = false;
		}
	}

	internal static class ListExtensions
	{
		// Removes by reference: destroyed objects all compare equal to null, so List.Remove could take the wrong one.
		internal static void RemoveRef<T>(this List<T> list, T item) where T : class
		{
			int i = list.FindIndex(x => ReferenceEquals(x, item));
			if (i >= 0) list.RemoveAt(i);
		}
	}

	// Finds lifecycle methods by reflection (any access, declared in the type or a base class) and calls them,
	// logging exceptions like the engine does.
	internal static class Messages
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> s_Cache = new Dictionary<(Type, string, int), MethodInfo>();

		internal static MethodInfo FindMethod(Type type, string name, int paramCount)
		{
			var key = (type, name, paramCount);
			if (s_Cache.TryGetValue(key, out MethodInfo m)) return m;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == paramCount && !x.IsGenericMethodDefinition);
				if (m != null) break;
			}
			s_Cache[key] = m;
			return m;
		}

		internal static object Call(MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, args?.Length ?? 0);
			if (m == null) return null;
			try { return m.Invoke(mb, args != null && args.Length > 0 ? args : null); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (Exception e) { Debug.LogException(e); }
			return null;
		}
	}
}
