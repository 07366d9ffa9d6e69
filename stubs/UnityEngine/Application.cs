// Stand-in for UnityEngine.Application, SystemInfo and the Android Java bridge (the engine is not available here).
using System;
using System.IO;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
	public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }

	public static class Application
	{
		static string s_DataPath;

		// GAME_DATA_DIR, else <current directory>/data; created on first use.
		public static string persistentDataPath
		{
			get
			{
				if (s_DataPath == null)
				{
					string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
					if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Directory.GetCurrentDirectory(), "data");
					s_DataPath = Path.GetFullPath(dir);
					Directory.CreateDirectory(s_DataPath);
				}
				return s_DataPath;
			}
		}
		// The base of the build's version text (Bow3Version.version "0.2.2(5)").
		public static string version => "0.2.2";
		public static RuntimePlatform platform => RuntimePlatform.Android;
		// The start is always the player in play mode.
		public static bool isPlaying => true;
		public static int targetFrameRate { get; set; } = -1;
		public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;
		public static void OpenURL(string url) => Console.Out.WriteLine("OpenURL " + url);
		// Ends the run: the host stops after the current frame and sends OnApplicationQuit.
		public static void Quit() { Engine.QuitRequested = true; }
		internal static void Reset() { s_DataPath = null; }
	}

	public static class SystemInfo
	{
		// A stable id kept in the data folder (beside the player prefs).
		public static string deviceUniqueIdentifier
		{
			get
			{
				string file = Path.Combine(PlayerPrefs.Folder, "device_id");
				if (File.Exists(file)) { string id = File.ReadAllText(file).Trim(); if (id.Length > 0) return id; }
				string nid = Guid.NewGuid().ToString("N");
				File.WriteAllText(file, nid);
				return nid;
			}
		}
		public static string deviceModel => "StandIn Phone";
		public static DeviceType deviceType => DeviceType.Handheld;
		public static string operatingSystem => "Android OS 9 / API-28";
	}

	// The Android activity as PlayerManager asks for it: getFilesDir → <data>/internal, getExternalFilesDir →
	// the data folder itself (Application.persistentDataPath, as on most devices); getPath → the folder's path.
	public class AndroidJavaObject : IDisposable
	{
		internal string m_Path;
		internal AndroidJavaObject(string path, bool internalCtor) { m_Path = path; }
		public AndroidJavaObject(string className, params object[] args) { }
		public T Call<T>(string methodName, params object[] args)
		{
			object r = null;
			switch (methodName)
			{
				case "getFilesDir":
					string p = Path.Combine(Application.persistentDataPath, "internal");
					Directory.CreateDirectory(p);
					r = new AndroidJavaObject(p, true);
					break;
				case "getExternalFilesDir": r = new AndroidJavaObject(Application.persistentDataPath, true); break;
				case "getPath": case "getAbsolutePath": case "toString": r = m_Path; break;
				default: Debug.LogWarning("AndroidJavaObject." + methodName + " is not available here"); break;
			}
			return r is T t ? t : default;
		}
		public T GetStatic<T>(string fieldName) => fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(null, true) : default;
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(null, true) { }
	}
}
