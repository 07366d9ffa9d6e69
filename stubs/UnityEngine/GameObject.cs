// Stand-in for UnityEngine.GameObject (the engine is not available here): components, active state, layer/tag, Find.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal SceneData m_Scene;   // set on root objects only; null for templates (prefab assets)
		int m_Layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		// inScene false: a template object (prefab asset, clone under construction) that lives in no scene.
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			// Every object starts with a RectTransform here, unlike Unity, where a new GameObject
			// gets a plain Transform and a RectTransform only replaces it when a UI component
			// needs one.
			m_Transform = new RectTransform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			if (inScene) Engine.AddRoot(this, Engine.ActiveSceneForNewObjects());
		}

		public Transform transform => m_Transform;
		public GameObject gameObject => this;
		public bool activeSelf => m_ActiveSelf;
		public bool activeInHierarchy => IsLive && ActiveInTree;
		internal bool ActiveInTree { get { for (Transform t = m_Transform; t != null; t = t.m_Parent) if (!t.m_GameObject.m_ActiveSelf) return false; return true; } }
		internal SceneData RootScene { get { Transform t = m_Transform; while (t.m_Parent != null) t = t.m_Parent; return t.m_GameObject.m_Scene; } }
		internal bool IsLive { get { SceneData s = RootScene; return s != null && s.live && !m_Destroyed; } }
		public int layer
		{
			get => m_Layer;
			set { if (value < 0 || value > 31) Debug.LogError("A game object can only be in one layer. The layer needs to be in the range [0...31]"); else m_Layer = value; }
		}
		/// <summary>
		/// The setter takes any string here, unlike Unity, which rejects a tag that is not defined
		/// in the project's tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			m_ActiveSelf = value;
			Engine.Refresh(this);
		}

		// ---- components ----
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type componentType)
		{
			if (m_Destroyed) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
			if (typeof(Transform).IsAssignableFrom(componentType)) return m_Transform;
			foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (req != null && GetComponent(req) == null) AddComponent(req);
			Component c = Attach(componentType);
			References.Bind(c, projectOnly: false);
			Engine.Refresh(this);
			return c;
		}
		// Attaches the type and the components it requires ([RequireComponent]) that are missing; no binding or lifecycle calls.
		internal Component AttachWithRequired(Type componentType)
		{
			foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (req != null && GetComponent(req) == null) AttachWithRequired(req);
			return typeof(Transform).IsAssignableFrom(componentType) ? m_Transform : Attach(componentType);
		}
		// Creates and attaches a component without binding or lifecycle calls.
		internal Component Attach(Type componentType)
		{
			if (componentType.IsAbstract || !typeof(Component).IsAssignableFrom(componentType))
				throw new ArgumentException("AddComponent asking for invalid type " + componentType.Name);
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			if (c is MonoBehaviour mb) Engine.Behaviours.Add(mb);
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type) { foreach (Component c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c; return null; }
		public T[] GetComponents<T>() => m_Components.Where(c => !c.m_Destroyed && c is T).Cast<T>().ToArray();

		public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			foreach (GameObject go in Walk(includeInactive)) { Component c = go.GetComponent(type); if (c != null) return c; }
			return null;
		}
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => Walk(includeInactive).SelectMany(go => go.GetComponents<T>()).ToArray();

		public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T));
		public Component GetComponentInParent(Type type)
		{
			for (Transform t = m_Transform; t != null; t = t.m_Parent)
			{
				if (!t.m_GameObject.activeInHierarchy && IsLive) continue;
				Component c = t.m_GameObject.GetComponent(type); if (c != null) return c;
			}
			return null;
		}

		// This object and its descendants, depth first; inactive branches skipped unless includeInactive
		// (templates, which are never active in a hierarchy, count their activeSelf flags).
		internal IEnumerable<GameObject> Walk(bool includeInactive)
		{
			if (!includeInactive && !(IsLive ? activeInHierarchy : ActiveInTree)) yield break;
			var stack = new Stack<Transform>();
			stack.Push(m_Transform);
			while (stack.Count > 0)
			{
				Transform t = stack.Pop();
				if (t.m_GameObject.m_Destroyed) continue;
				if (!includeInactive && !t.m_GameObject.m_ActiveSelf) continue;
				yield return t.m_GameObject;
				for (int i = t.m_Children.Count - 1; i >= 0; i--) stack.Push(t.m_Children[i]);
			}
		}

		// ---- find ----
		// "Name": any active object of that name; "A/B": a path from a root (or from any object);
		// "/A/B": a path from a root only. Only active objects are found.
		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			bool absolute = name.StartsWith("/");
			string path = absolute ? name.Substring(1) : name;
			IEnumerable<GameObject> roots = Engine.LiveRoots();
			if (!path.Contains("/"))
			{
				foreach (GameObject r in roots)
				{
					if (absolute) { if (r.name == path && r.activeInHierarchy) return r; continue; }
					foreach (GameObject go in r.Walk(false)) if (go.name == path) return go;
				}
				return null;
			}
			string[] parts = path.Split('/');
			foreach (GameObject r in roots)
			{
				if (r.name != parts[0]) continue;
				Transform t = r.transform.FindPath(parts, 1, false);
				if (t != null) return t.gameObject;
			}
			if (absolute) return null;
			foreach (GameObject r in roots)
				foreach (GameObject go in r.Walk(false))
				{
					if (go.name != parts[0]) continue;
					Transform t = go.transform.FindPath(parts, 1, false);
					if (t != null) return t.gameObject;
				}
			return null;
		}
	}

	public class MissingReferenceException : Exception { public MissingReferenceException(string message) : base(message) { } }
}
