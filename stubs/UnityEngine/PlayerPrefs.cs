// Stand-in for UnityEngine.PlayerPrefs (the engine is not available here): kept in a JSON file
// <persistentDataPath>/shared_prefs/playerprefs.json, written on every change.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, JToken> s_Values;
		static readonly object s_Lock = new object();

		// Outside the data folder's top level, which the game scans for its own save files.
		internal static string Folder { get { string p = Path.Combine(Application.persistentDataPath, "shared_prefs"); Directory.CreateDirectory(p); return p; } }
		static string FilePath => Path.Combine(Folder, "playerprefs.json");

		static Dictionary<string, JToken> Values
		{
			get
			{
				if (s_Values != null) return s_Values;
				s_Values = new Dictionary<string, JToken>();
				if (File.Exists(FilePath))
				{
					try { foreach (var p in JObject.Parse(File.ReadAllText(FilePath))) s_Values[p.Key] = p.Value; }
					catch (JsonException e) { Debug.LogWarning("PlayerPrefs file unreadable: " + e.Message); }
				}
				return s_Values;
			}
		}

		/// <summary>
		/// Every set writes the whole file at once; Unity keeps changes in memory until Save is
		/// called or the application quits.
		/// </summary>
		static void Set(string key, JToken value) { lock (s_Lock) { Values[key] = value; Save(); } }
		public static void SetInt(string key, int value) => Set(key, new JValue(value));
		public static void SetString(string key, string value) => Set(key, new JValue(value ?? ""));
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) { lock (s_Lock) return Values.TryGetValue(key, out JToken v) && v.Type == JTokenType.Integer ? (int)v : defaultValue; }
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) { lock (s_Lock) return Values.TryGetValue(key, out JToken v) && v.Type == JTokenType.String ? (string)v : defaultValue; }
		public static bool HasKey(string key) { lock (s_Lock) return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { lock (s_Lock) { if (Values.Remove(key)) Save(); } }
		public static void DeleteAll() { lock (s_Lock) { Values.Clear(); Save(); } }
		public static void Save()
		{
			lock (s_Lock)
			{
				var o = new JObject();
				foreach (var p in Values) o[p.Key] = p.Value;
				string tmp = FilePath + ".tmp";
				File.WriteAllText(tmp, o.ToString(Formatting.Indented));
				File.Move(tmp, FilePath, true);
			}
		}
		internal static void Reset() { lock (s_Lock) s_Values = null; }
	}
}
