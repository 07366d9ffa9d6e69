// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (the engine is not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject => m_GameObject;
		public Transform transform => m_GameObject?.m_Transform;
		public override string name { get => m_GameObject != null ? m_GameObject.name : base.name; set { if (m_GameObject != null) m_GameObject.name = value; else base.name = value; } }
		public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }

		public T GetComponent<T>() => m_GameObject.GetComponent<T>();
		public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
		public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();
		public T GetComponentInChildren<T>(bool includeInactive) => m_GameObject.GetComponentInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
	}

	public class Behaviour : Component
	{
		[SerializeField] internal bool m_Enabled = true;
		public bool enabled
		{
			get => m_Enabled;
			set { if (m_Enabled == value) return; m_Enabled = value; if (m_GameObject != null) Engine.Refresh(m_GameObject); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		// Lifecycle state kept by the stand-in (see StandIn/Engine).
		internal bool m_Awoken, m_EnabledCalled, m_Started, m_DestroyCalled;
		internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();


		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (m_GameObject == null || !m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Coroutines.Start(this, routine);
		}
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Messages.FindMethod(GetType(), methodName, value == null ? 0 : 1);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			object r = m.Invoke(this, value == null ? null : new[] { value });
			if (!(r is IEnumerator e)) return null;
			if (m_GameObject == null || !m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Coroutines.Start(this, e);
		}
		public void StopCoroutine(Coroutine routine) { if (routine != null) Coroutines.Stop(this, c => c == routine); }
		public void StopCoroutine(IEnumerator routine) { if (routine != null) Coroutines.Stop(this, c => c.m_Root == routine); }
		public void StopAllCoroutines() => Coroutines.Stop(this, c => true);

	}
}
