// Stand-in for UnityEngine.Object (the engine is not available here): names, "fake null" for destroyed objects,
// Instantiate (deep copy of a hierarchy), Destroy, DontDestroyOnLoad, FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.StandIn;

namespace UnityEngine
{
	/// <summary>
	/// Instantiate works through Clone, which copies the source object's whole hierarchy while
	/// recording each original and its copy in a map, then attaches the copy to the parent or makes
	/// it a root of the active scene, and returns the copy of whatever was passed in, whether a
	/// component or a GameObject.
	/// </summary>
	public class Object
	{
		static int s_NextId;
		string m_Name = "";
		internal bool m_Destroyed;
		internal readonly int m_InstanceId = ++s_NextId;

		public virtual string name { get => m_Name; set => m_Name = value ?? ""; }
		public HideFlags hideFlags { get; set; }
		public override string ToString() => name + " (" + GetType().FullName + ")";
		public override int GetHashCode() => m_InstanceId;
		public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;

		// A destroyed object compares equal to null, as in the engine.
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.m_Destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);

		// ---- Instantiate ----
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) => Clone(original, parent, instantiateInWorldSpace, null, null);
		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false, null, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false, null, null);
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Clone(original, parent, worldPositionStays, null, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Clone(original, parent, true, position, rotation);

		static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null)
			{
				// An asset (ScriptableObject, Sprite, Material …): a copy of its fields.
				var copy = (Object)Activator.CreateInstance(original.GetType(), true);
				Serialization.CopyFields(original, copy, new Dictionary<object, object>());
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject go = Serialization.CloneHierarchy(srcGo, map);
			go.name = srcGo.name + "(Clone)";
			Transform t = go.transform;
			if (parent != null)
			{
				if (position.HasValue)
				{
					t.AttachTo(parent);
					t.position = position.Value;
					t.rotation = rotation.Value;
				}
				else if (worldStays)
				{
					Vector3 p = srcGo.transform.position; Quaternion r = srcGo.transform.rotation;
					t.AttachTo(parent);
					t.position = p; t.rotation = r;
				}
				else t.AttachTo(parent);
			}
			else
			{
				Engine.AddRoot(go, Engine.ActiveSceneForNewObjects());
				t.localPosition = position ?? srcGo.transform.position;
				t.localRotation = rotation ?? srcGo.transform.rotation;
			}
			// Here, in the copy, null serialized fields of the project's own scripts that hold
			// project components are filled from descendants or live objects. Unity's Instantiate
			// does not do this; it only copies the serialized fields.
			References.BindHierarchy(go, projectOnly: true);
			Engine.Refresh(go);
			return map.TryGetValue(original, out object r2) ? (Object)r2 : go;
		}

		// ---- Destroy ----
		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t)
		{
			if (!obj) return;
			if (obj is Transform) { Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead."); return; }
			Engine.ScheduleDestroy(obj, t);
		}
		public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go == null) return;
			if (go.transform.parent != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
			Engine.MoveRoot(go, Engine.DontDestroyScene);
		}

		// ---- Find ----
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object FindObjectOfType(Type type) => Engine.FindLive(type, false).FirstOrDefault();
	}

	[Flags]
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }
}
