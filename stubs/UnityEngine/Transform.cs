// Stand-in for UnityEngine.Transform and RectTransform (the engine is not available here): hierarchy and local/world placement.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		[SerializeField] internal Vector3 m_LocalPosition;
		[SerializeField] internal Quaternion m_LocalRotation = Quaternion.identity;
		[SerializeField] internal Vector3 m_LocalScale = Vector3.one;

		protected Transform() { }

		public Transform parent { get => m_Parent; set => SetParent(value, true); }
		public Transform root { get { Transform t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
		public int childCount => m_Children.Count;
		public Transform GetChild(int index)
		{
			if (index < 0 || index >= m_Children.Count) throw new UnityException("Transform child out of bounds");
			return m_Children[index];
		}
		public IEnumerator GetEnumerator() => new List<Transform>(m_Children).GetEnumerator();

		public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
		public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
		public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
		public Vector3 localEulerAngles { get => m_LocalRotation.eulerAngles; set => m_LocalRotation = Quaternion.Euler(value); }

		public Vector3 position
		{
			get => m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition);
			set => m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
			set => m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		/// <summary>
		/// This multiplies the parents' local scales axis by axis and ignores their rotations,
		/// unlike Unity's lossyScale, which takes rotation into account.
		/// </summary>
		public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);

		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x != 0 ? l.x / s.x : 0, s.y != 0 ? l.y / s.y : 0, s.z != 0 ? l.z / s.z : 0);
		}

		public void Rotate(Vector3 eulers) => Rotate(eulers, Space.Self);
		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) m_LocalRotation = m_LocalRotation * q;
			else rotation = q * rotation;
		}

		// ---- hierarchy ----
		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == m_Parent) return;
			for (Transform t = p; t != null; t = t.m_Parent) if (t == this) { Debug.LogError("Cannot set the parent of '" + name + "' to itself or a child"); return; }
			Vector3 pos = position, scale = lossyScale; Quaternion rot = rotation;
			AttachTo(p);
			if (worldPositionStays)
			{
				position = pos; rotation = rot;
				Vector3 ps = m_Parent == null ? Vector3.one : m_Parent.lossyScale;
				m_LocalScale = new Vector3(ps.x != 0 ? scale.x / ps.x : scale.x, ps.y != 0 ? scale.y / ps.y : scale.y, ps.z != 0 ? scale.z / ps.z : scale.z);
			}
			Engine.Refresh(m_GameObject);
		}
		// Moves this object under p (null: a root of its scene) keeping the local values; no lifecycle calls.
		internal void AttachTo(Transform p)
		{
			SceneData scene = m_GameObject.RootScene;
			if (m_Parent != null) m_Parent.m_Children.RemoveRef(this);
			else scene?.roots.RemoveRef(m_GameObject);
			m_GameObject.m_Scene = null;
			m_Parent = p;
			if (p != null) p.m_Children.Add(this);
			else if (scene != null) Engine.AddRoot(m_GameObject, scene);
		}

		/// <summary>
		/// A root object keeps its place in this stub, while Unity also reorders root objects among
		/// the other roots of their scene.
		/// </summary>
		public void SetSiblingIndex(int index)
		{
			if (m_Parent == null) return;
			List<Transform> list = m_Parent.m_Children;
			list.RemoveRef(this);
			list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
		}
		public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
		public void DetachChildren() { foreach (Transform c in new List<Transform>(m_Children)) c.SetParent(null); }

		// Child by name, or a path "a/b/c" below this transform (inactive objects included).
		public Transform Find(string n)
		{
			if (n == null) return null;
			return FindPath(n.Split('/'), 0, true);
		}
		internal Transform FindPath(string[] parts, int i, bool includeInactive)
		{
			if (i >= parts.Length) return includeInactive || m_GameObject.activeInHierarchy ? this : null;
			if (parts[i] == "") return FindPath(parts, i + 1, includeInactive);
			if (parts[i] == "..") return m_Parent?.FindPath(parts, i + 1, includeInactive);
			foreach (Transform c in m_Children)
			{
				if (c.name != parts[i] || c.m_Destroyed) continue;
				Transform r = c.FindPath(parts, i + 1, includeInactive);
				if (r != null) return r;
			}
			return null;
		}
		internal string Path => m_Parent == null ? "/" + name : m_Parent.Path + "/" + name;
	}

	// Every object of the stand-in carries a RectTransform, so UI code may cast any transform to it.
	public sealed class RectTransform : Transform
	{
		[SerializeField] internal Vector2 m_SizeDelta = new Vector2(100, 100);
		[SerializeField] internal Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

		// Anchors are treated as centred on the parent: anchoredPosition is the local x/y.
		public Vector2 anchoredPosition { get => new Vector2(m_LocalPosition.x, m_LocalPosition.y); set { m_LocalPosition.x = value.x; m_LocalPosition.y = value.y; } }
		public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
		public Rect rect => new Rect(-m_Pivot.x * m_SizeDelta.x, -m_Pivot.y * m_SizeDelta.y, m_SizeDelta.x, m_SizeDelta.y);

		// Bottom-left, top-left, top-right, bottom-right.
		public void GetLocalCorners(Vector3[] corners)
		{
			Rect r = rect;
			corners[0] = new Vector3(r.xMin, r.yMin, 0); corners[1] = new Vector3(r.xMin, r.yMax, 0);
			corners[2] = new Vector3(r.xMax, r.yMax, 0); corners[3] = new Vector3(r.xMax, r.yMin, 0);
		}
		public void GetWorldCorners(Vector3[] corners)
		{
			GetLocalCorners(corners);
			for (int i = 0; i < 4; i++) corners[i] = TransformPoint(corners[i]);
		}
	}

	public enum Space { World, Self }

	public class UnityException : Exception { public UnityException(string message) : base(message) { } }
}
