// Stand-in for UnityEngine.Resources, ScriptableObject and TextAsset (the engine is not available here).
// Files under GAME_RESOURCES_DIR (default <program folder>/Resources): "<path>.prefab" (JSON prefab, see
// LoadPrefab), "<path>.json" (ScriptableObject / TextAsset), "<path>.txt" (TextAsset). Anything missing is a blank
// placeholder named after the path's last segment; nothing throws.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
	}

	public class TextAsset : Object
	{
		readonly string m_Text;
		public TextAsset() : this("") { }
		public TextAsset(string text) { m_Text = text ?? ""; }
		public override string ToString() => m_Text;
	}

	public static class Resources
	{
		static readonly Dictionary<(string, Type), Object> s_Cache = new Dictionary<(string, Type), Object>();

		static string Root
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_RESOURCES_DIR");
				return string.IsNullOrEmpty(dir) ? Path.Combine(AppContext.BaseDirectory, "Resources") : dir;
			}
		}

		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance ?? typeof(Object);
			path = (path ?? "").Replace('\\', '/').Trim('/');
			if (s_Cache.TryGetValue((path, type), out Object cached) && cached) return cached;
			Object result = LoadUncached(path, type);
			s_Cache[(path, type)] = result;
			return result;
		}
		/// <summary>
		/// The operation returned here is already finished and nothing is unloaded, whereas Unity's
		/// completes on a later frame after freeing unused assets.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() => AsyncOperation.Finished();

		static Object LoadUncached(string path, Type type)
		{
			string file = Path.Combine(Root, path);
			string last = path.Contains('/') ? path.Substring(path.LastIndexOf('/') + 1) : path;
			bool wantsObject = type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
			if (wantsObject && File.Exists(file + ".prefab"))
			{
				GameObject go = LoadPrefab(file + ".prefab", last);
				return type == typeof(Object) || type == typeof(GameObject) ? go : (Object)go.GetComponent(type);
			}
			if (typeof(ScriptableObject).IsAssignableFrom(type) && type != typeof(ScriptableObject) && File.Exists(file + ".json"))
			{
				var so = ScriptableObject.CreateInstance(type);
				JsonConvert.PopulateObject(File.ReadAllText(file + ".json"), so);
				so.name = last;
				return so;
			}
			if (type == typeof(TextAsset) || type == typeof(Object))
				foreach (string ext in new[] { ".json", ".txt", ".bytes" })
					if (File.Exists(file + ext)) return new TextAsset(File.ReadAllText(file + ext)) { name = last };
			// A path with no matching file gives a blank object here (a new GameObject, a
			// component on one, or a placeholder asset), while Unity's Resources.Load returns null
			// for a missing asset.
			if (type == typeof(Object) || type == typeof(GameObject)) return new GameObject(last, false);
			if (typeof(Component).IsAssignableFrom(type))
			{
				if (type.IsAbstract) return null;
				var holder = new GameObject(last, false);
				return holder.AttachWithRequired(type);
			}
			return Placeholder(type, last);
		}

		// A blank asset of the asked type (Sprite, AudioClip, Texture2D, Material, ScriptableObject …).
		internal static Object Placeholder(Type type, string name)
		{
			if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(1, 1) { name = name };
						if (type == typeof(TextAsset)) return new TextAsset("") { name = name };
			if (type.IsAbstract || type == typeof(Object)) return null;
			try { var o = (Object)Activator.CreateInstance(type, true); o.name = name; return o; }
			catch (MissingMethodException) { return null; }
		}

		// Prefab file (JSON): { "components": ["Type", {"type": "Type", "fields": {...}}], "active": true,
		//   "children": [ { "name": "Child", "components": [...], "active": true, "children": [...] } ] }
		// also optional "layer" (number or layer name), "tag", "position"/"scale" ({x,y,z}) per object.
		// The root is named after the path; it lives in no scene (a template): Instantiate makes live copies.
		static GameObject LoadPrefab(string file, string name)
		{
			JObject json;
			try { json = JObject.Parse(File.ReadAllText(file)); }
			catch (JsonException e) { Debug.LogError("Prefab " + file + ": " + e.Message); return new GameObject(name, false); }
			var created = new List<(Component, JObject)>();
			GameObject root = BuildObject(json, name, null, created);
			foreach (var (c, fields) in created) Serialization.ApplyFields(c, fields);
			References.s_Building = new List<GameObject> { root };
			try { References.BindHierarchy(root, false); }
			finally { References.s_Building = null; }
			return root;
		}
		internal static GameObject BuildObject(JObject o, string name, Transform parent, List<(Component, JObject)> created)
		{
			var go = new GameObject((string)o["name"] ?? name, false);
			if (parent != null) go.transform.AttachTo(parent);
			go.m_ActiveSelf = (bool?)o["active"] ?? true;
			JToken layer = o["layer"];
			if (layer != null) go.layer = layer.Type == JTokenType.Integer ? (int)layer : LayerMask.NameToLayer((string)layer);
			if (o["tag"] != null) go.tag = (string)o["tag"];
			if (o["position"] != null) go.transform.localPosition = o["position"].ToObject<Vector3>(JsonSerializer.Create(JsonUtility.Settings));
			if (o["scale"] != null) go.transform.localScale = o["scale"].ToObject<Vector3>(JsonSerializer.Create(JsonUtility.Settings));
			foreach (JToken spec in (JArray)o["components"] ?? new JArray())
			{
				string typeName = spec.Type == JTokenType.String ? (string)spec : (string)spec["type"];
				Type t = TypeIndex.Find(typeName ?? "");
				if (t == null) { Debug.LogWarning("Prefab " + name + ": unknown component type '" + typeName + "'"); continue; }
				Component c = go.AttachWithRequired(t);
				created.Add((c, spec as JObject == null ? null : (JObject)spec["fields"]));
			}
			foreach (JToken child in (JArray)o["children"] ?? new JArray())
				BuildObject((JObject)child, "GameObject", go.transform, created);
			return go;
		}

		internal static void Reset() { s_Cache.Clear(); }
	}
}
