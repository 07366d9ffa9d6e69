// Stand-in for Unity's serialization (the engine is not available here): copying serialized fields for Instantiate,
// filling serialized references the scenes and prefabs would have set, field values from data files, JsonUtility.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine.StandIn
{
	internal static class Serialization
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, FieldInfo[]> s_Serialized = new Dictionary<Type, FieldInfo[]>();

		// Fields the engine would serialize: public or [SerializeField], not static/readonly/[NonSerialized], of a serializable
		// type; for the stand-in's own engine types also the fields behind their auto-properties (the engine's settings).
		internal static FieldInfo[] SerializedFields(Type type)
		{
			if (s_Serialized.TryGetValue(type, out FieldInfo[] r)) return r;
			var list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && IsSerializableType(f.FieldType)
						&& (f.IsPublic || f.IsDefined(typeof(SerializeField), false) || (References.IsEngineType(t) && f.IsDefined(typeof(CompilerGeneratedAttribute), false))))
						list.Add(f);
			return s_Serialized[type] = list.ToArray();
		}
		internal static bool IsSerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsValueType) return !t.IsGenericType && (t.Namespace ?? "").StartsWith("UnityEngine") || t.IsDefined(typeof(SerializableAttribute), false);
			if (t.IsArray) return t.GetArrayRank() == 1 && IsElementType(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsElementType(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t)) return false;
			return t.IsClass && !t.IsAbstract && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false);
		}
		static bool IsElementType(Type e) => !e.IsArray && !(e.IsGenericType && e.GetGenericTypeDefinition() == typeof(List<>)) && IsSerializableType(e);

		internal static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in SerializedFields(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
		}
		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out object m) ? m : o;
				case string _: return v;
				case Array a:
					var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
					return na;
				case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
					var nl = (IList)Activator.CreateInstance(v.GetType());
					foreach (object x in l) nl.Add(CopyValue(x, map, depth + 1));
					return nl;
			}
			Type t = v.GetType();
			if (t.IsValueType || depth > 8 || !t.IsDefined(typeof(SerializableAttribute), false)) return v;
			object copy = Activator.CreateInstance(t, true);
			foreach (FieldInfo f in SerializedFields(t)) f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
			return copy;
		}

		// A copy of src's hierarchy that lives in no scene yet; map receives original → copy for objects and components.
		internal static GameObject CloneHierarchy(GameObject src, Dictionary<object, object> map)
		{
			var pairs = new List<(Component, Component)>();
			GameObject root = Shell(src, null, map, pairs);
			foreach (var (s, d) in pairs) CopyFields(s, d, map);
			return root;
		}
		static GameObject Shell(GameObject s, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			var d = new GameObject(s.name, false) { m_ActiveSelf = s.m_ActiveSelf, tag = s.tag };
			d.layer = s.layer;
			map[s] = d;
			map[s.transform] = d.transform;
			pairs.Add((s.transform, d.transform));
			if (parent != null) d.transform.AttachTo(parent);
			foreach (Component c in s.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component nc = d.Attach(c.GetType());
				map[c] = nc;
				pairs.Add((c, nc));
			}
			foreach (Transform child in s.transform.m_Children.ToArray())
				if (!child.m_Destroyed) Shell(child.gameObject, d.transform, map, pairs);
			return d;
		}

		// ---- field values given by data files (prefab "fields", scene entries) ----
		// Each key names a field (any access, base classes included) or a public settable property (e.g. Rigidbody2D.gravityScale,
		// Text.text). A string for an object/component member is a path: "/Root/Child" from the scene roots, else relative to
		// the component's object; for an asset (Sprite, AudioClip …) a Resources path.
		internal static void ApplyFields(Component c, JObject fields)
		{
			if (fields == null) return;
			foreach (var p in fields)
			{
				FieldInfo f = FindField(c.GetType(), p.Key);
				PropertyInfo prop = f == null ? c.GetType().GetProperty(p.Key, BindingFlags.Instance | BindingFlags.Public) : null;
				if (f == null && (prop == null || !prop.CanWrite)) { Debug.LogWarning(c.GetType().Name + " has no field '" + p.Key + "'"); continue; }
				try
				{
					if (f != null) f.SetValue(c, FromToken(p.Value, f.FieldType, c));
					else prop.SetValue(c, FromToken(p.Value, prop.PropertyType, c));
				}
				catch (Exception e) { Debug.LogWarning("Field " + c.GetType().Name + "." + p.Key + ": " + e.Message); }
			}
		}
		static FieldInfo FindField(Type type, string name)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, Fields);
				if (f != null) return f;
			}
			return null;
		}
		static object FromToken(JToken token, Type type, Component owner)
		{
			if (token.Type == JTokenType.Null) return null;
			if (type == typeof(LayerMask))   // a mask number, or layer names
				return token.Type == JTokenType.Integer ? (LayerMask)(int)token
					: (LayerMask)LayerMask.GetMask(token is JArray names ? names.Select(n => (string)n).ToArray() : new[] { (string)token });
			if (typeof(Object).IsAssignableFrom(type) && token.Type == JTokenType.String)
			{
				string path = (string)token;
				if (path.StartsWith("@") && (typeof(GameObject) == type || typeof(Component).IsAssignableFrom(type)))
				{   // "@<Resources path>": a prefab asset, the template Resources.Load gives (it lives in no scene)
					var prefab = Resources.Load(path.Substring(1), typeof(GameObject)) as GameObject;
					return type == typeof(GameObject) ? (object)prefab : prefab.GetComponent(type);
				}
				if (typeof(GameObject) == type || typeof(Component).IsAssignableFrom(type))
				{
					Transform t = path.StartsWith("/") ? FindAbsolute(owner.gameObject, path) : owner.transform.Find(path);
					if (t == null) { Debug.LogWarning("No object at '" + path + "' for a " + type.Name + " field of " + owner.GetType().Name); return null; }
					return type == typeof(GameObject) ? (object)t.gameObject : t.GetComponent(type);
				}
				return Resources.Load(path, type);
			}
			if (type.IsArray && token is JArray ja)
			{
				Type et = type.GetElementType();
				var a = Array.CreateInstance(et, ja.Count);
				for (int i = 0; i < ja.Count; i++) a.SetValue(FromToken(ja[i], et, owner), i);
				return a;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && token is JArray jl)
			{
				var l = (IList)Activator.CreateInstance(type);
				foreach (JToken x in jl) l.Add(FromToken(x, type.GetGenericArguments()[0], owner));
				return l;
			}
			return token.ToObject(type, JsonSerializer.Create(JsonUtility.Settings));
		}
		static Transform FindAbsolute(GameObject from, string path)
		{
			string[] parts = path.Substring(1).Split('/');
			IEnumerable<GameObject> roots = (from.RootScene?.roots ?? new List<GameObject> { from.transform.root.gameObject }).Concat(Engine.LiveRoots());
			foreach (GameObject r in roots)
			{
				if (r.name != parts[0]) continue;
				Transform t = r.transform.FindPath(parts, 1, true);
				if (t != null) return t;
			}
			return null;
		}
	}

	// Fills the serialized references a scene or prefab would have set (CONTRACTS.md "Serialized references").
	internal static class References
	{
		// The objects of the scene or prefab being built: searched before the live ones, which do not include them yet.
		internal static List<GameObject> s_Building;

		internal static void BindHierarchy(GameObject root, bool projectOnly)
		{
			foreach (GameObject go in root.Walk(true).ToList())
				foreach (Component c in go.m_Components.ToArray())
					if (!(c is Transform)) Bind(c, projectOnly);
		}

		// Engine types are the stand-ins (UnityEngine*, TMPro, DG); everything else is the project's.
		internal static bool IsEngineType(Type t) { string ns = t.Namespace ?? ""; return ns.StartsWith("UnityEngine") || ns.StartsWith("TMPro") || ns.StartsWith("DG."); }

		internal static void Bind(Component c, bool projectOnly)
		{
			if (IsEngineType(c.GetType())) return;
			foreach (FieldInfo f in Serialization.SerializedFields(c.GetType()))
			{
				if (IsEngineType(f.DeclaringType) || f.IsDefined(typeof(HideInInspector), false) || f.GetValue(c) != null) continue;
				Type ft = f.FieldType;
				object value = null;
				if (ft.IsArray || (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)))
				{
					Type et = ft.IsArray ? ft.GetElementType() : ft.GetGenericArguments()[0];
					if (projectOnly || !typeof(Object).IsAssignableFrom(et)) continue;
					value = ft.IsArray ? Array.CreateInstance(et, 0) : Activator.CreateInstance(ft);
				}
				else if (typeof(Component).IsAssignableFrom(ft) && !IsEngineType(ft)) value = FindProjectComponent(c.gameObject, f.Name, ft);
				else if (projectOnly) continue;
				else if (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft)) value = ChildFor(c.gameObject, f.Name, ft);
				else if (typeof(Object).IsAssignableFrom(ft) && !ft.IsAbstract && ft != typeof(Object) && IsEngineType(ft)) value = Resources.Placeholder(ft, Strip(f.Name));
				else if (ft.IsClass && ft != typeof(string) && !typeof(Object).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null) value = Activator.CreateInstance(ft);
				if (value != null) f.SetValue(c, value);
			}
		}

		static string Strip(string n) => n.TrimStart('_');
		static bool NameMatches(string objectName, string field) => string.Equals(Strip(objectName), Strip(field), StringComparison.OrdinalIgnoreCase);

		// A descendant named after the field (carrying or given the component), else a new blank child of that name.
		static object ChildFor(GameObject owner, string field, Type type)
		{
			GameObject found = owner.Walk(true).Skip(1).FirstOrDefault(g => NameMatches(g.name, field));
			if (found == null)
			{
				found = new GameObject(Strip(field), false);
				found.transform.AttachTo(owner.transform);
			}
			if (type == typeof(GameObject)) return found;
			Component comp = found.GetComponent(type);
			if (comp == null && !type.IsAbstract) comp = found.AddComponent(type);
			return comp;
		}

		// A descendant named after the field with that component, else any descendant with it, else one in the scene or prefab
		// being built, else a live instance (active first).
		static object FindProjectComponent(GameObject owner, string field, Type type)
		{
			var below = owner.Walk(true).Skip(1).ToList();
			Component c = below.Where(g => NameMatches(g.name, field)).Select(g => g.GetComponent(type)).FirstOrDefault(x => x != null)
				?? below.Select(g => g.GetComponent(type)).FirstOrDefault(x => x != null);
			if (c != null) return c;
			if (s_Building != null)
			{
				var all = s_Building.SelectMany(r => r.Walk(true)).ToList();
				c = all.Where(g => g.ActiveInTree).Concat(all).Select(g => g.GetComponent(type)).FirstOrDefault(x => x != null);
				if (c != null) return c;
			}
			return Engine.FindLive(type, false).FirstOrDefault() ?? Engine.FindLive(type, true).FirstOrDefault();
		}
	}

	// Resolves component type names used by prefab files and the scene table.
	internal static class TypeIndex
	{
		static Dictionary<string, Type> s_ByName;
		internal static Type Find(string name)
		{
			if (s_ByName == null)
			{
				s_ByName = new Dictionary<string, Type>();
				var types = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
					.SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
					.Where(t => typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition)
					.OrderBy(t => References.IsEngineType(t) ? 1 : 0);
				foreach (Type t in types)
				{
					if (!s_ByName.ContainsKey(t.Name)) s_ByName[t.Name] = t;
					if (t.FullName != null) s_ByName[t.FullName] = t;
				}
			}
			return s_ByName.TryGetValue(name, out Type r) ? r : null;
		}
	}
}

namespace UnityEngine
{
	// Public fields and [SerializeField] private ones, as the engine's JSON does (Newtonsoft.Json underneath).
	public static class JsonUtility
	{
		sealed class FieldsResolver : DefaultContractResolver
		{
			protected override List<MemberInfo> GetSerializableMembers(Type objectType) =>
				StandIn.Serialization.SerializedFields(objectType).Cast<MemberInfo>().ToList();
			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				JsonProperty p = base.CreateProperty(member, memberSerialization);
				p.Readable = p.Writable = true;
				return p;
			}
		}
		internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
		{
			ContractResolver = new FieldsResolver(),
			ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
			ObjectCreationHandling = ObjectCreationHandling.Replace,
		};
		public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
		public static object FromJson(string json, Type type)
		{
			if (string.IsNullOrEmpty(json)) return null;
			object o = Activator.CreateInstance(type, true);
			JsonConvert.PopulateObject(json, o, Settings);
			return o;
		}
	}
}
