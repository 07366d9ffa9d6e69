// Stand-in for VoxelBusters Native Plugins (NPBinding: GameServices, CloudServices, Sharing, UI); answers as a device with those services would.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;
using VoxelBusters.NativePlugins;

// Global, as the callers name it (GooglePlayController has no VoxelBusters using).
public static class NPBinding
{
	public static GameServices GameServices { get; } = new GameServices();
	public static CloudServices CloudServices { get; } = new CloudServices();
	public static ShareService Sharing { get; } = new ShareService();
	public static NativeUI UI { get; } = new NativeUI();
}

namespace VoxelBusters.NativePlugins
{
	// Sign-in succeeds at once for a local player; nothing is remembered between runs.
	public class GameServices
	{
		public LocalUser LocalUser { get; } = new LocalUser();
		public bool IsAvailable() => true;

		// Reports an achievement's progress (percent) for the signed-in player and logs it; refused when nobody is signed in.
		public void ReportProgress(string achievementId, double progressPercentage, Action<bool, string> onCompletion)
		{
			if (!LocalUser.IsAuthenticated) { onCompletion?.Invoke(false, "not signed in"); return; }
			Debug.Log("[game services] achievement " + achievementId + " progress " + progressPercentage + "%");
			onCompletion?.Invoke(true, null);
		}
	}

	public class LocalUser
	{
		public bool IsAuthenticated { get; private set; }

		public void Authenticate(Action<bool, string> onCompletion)
		{
			IsAuthenticated = true;
			Debug.Log("[game services] signed in as the local player");
			onCompletion?.Invoke(true, null);
		}

		public void SignOut(Action<bool, string> onCompletion)
		{
			IsAuthenticated = false;
			Debug.Log("[game services] signed out");
			onCompletion?.Invoke(true, null);
		}
	}

	public enum eCloudDataStoreValueChangeReason { SERVER }

	// The cloud key-value store: a JSON file in a cloud/ folder under Application.persistentDataPath (the game reads every file at its top level as a profile), written on every change.
	// Synchronise raises KeyValueStoreDidSynchroniseEvent(true); nothing here changes the store from outside,
	// so KeyValueStoreDidChangeExternallyEvent is never raised.
	public class CloudServices
	{
		public static event Action<bool> KeyValueStoreDidSynchroniseEvent;
		public static event Action<eCloudDataStoreValueChangeReason, string[]> KeyValueStoreDidChangeExternallyEvent;

		readonly object gate = new object();
		Dictionary<string, string> values;
		string loadedFrom;

		static string FilePath => Path.Combine(Application.persistentDataPath, "cloud", "cloud_key_value_store.json");

		Dictionary<string, string> Values()
		{
			string path = FilePath;
			if (values == null || loadedFrom != path)
			{
				values = File.Exists(path)
					? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>()
					: new Dictionary<string, string>();
				loadedFrom = path;
			}
			return values;
		}

		public void Initialise() { lock (gate) Values(); }

		public void Synchronise()
		{
			lock (gate) { Values(); Save(); }
			Debug.Log("[cloud] key-value store synchronised");
			KeyValueStoreDidSynchroniseEvent?.Invoke(true);
		}

		public string GetString(string key)
		{
			lock (gate) return Values().TryGetValue(key, out string v) ? v : null;
		}

		public void SetString(string key, string value)
		{
			lock (gate) { Values()[key] = value; Save(); }
		}

		void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(loadedFrom));
			File.WriteAllText(loadedFrom, JsonConvert.SerializeObject(values));
		}
	}

	public enum eShareResult { CLOSED }

	public class ShareSheet
	{
		public string Text { get; set; }
		public string URL { get; set; }
		public Texture2D Image { get; private set; }
		public void AttachImage(Texture2D image) => Image = image;
	}

	// Shows the share sheet: logs what would be shared, then the player closes it.
	public class ShareService
	{
		public void ShowView(ShareSheet sheet, Action<eShareResult> onCompletion)
		{
			Debug.Log("[share] text=\"" + sheet.Text + "\" url=" + (sheet.URL ?? "none") + " image=" + (sheet.Image != null ? "yes" : "no"));
			onCompletion?.Invoke(eShareResult.CLOSED);
		}
	}

	public class NativeUI
	{
		public void SetPopoverPointAtLastTouchPosition() { }
	}

	public class AddressBookContact { }
}

namespace VoxelBusters.NativePlugins.Demo
{
	public class NPDisabledFeatureDemo : MonoBehaviour { }
}

namespace VoxelBusters.Utility
{
	public class GUIScrollView : MonoBehaviour { }
}
