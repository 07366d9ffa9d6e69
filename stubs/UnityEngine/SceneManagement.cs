// Stand-in for UnityEngine.SceneManagement and AsyncOperation (the engine is not available here): scenes come from
// the table the host registers (UnityEngine.StandIn.Host.RegisterScene); loads complete on a later frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal bool m_Done;
		internal float m_Progress;
		public bool isDone => m_Done;
		public float progress => m_Progress;
		public bool allowSceneActivation { get; set; } = true;
		/// <summary>
		/// Subscribing after the operation has finished never calls the handler here; Unity calls a
		/// handler added after completion straight away.
		/// </summary>
		public event Action<AsyncOperation> completed;
		internal void Complete() { m_Done = true; m_Progress = 1f; completed?.Invoke(this); }
		internal static AsyncOperation Finished() { var op = new AsyncOperation(); op.m_Done = true; op.m_Progress = 1f; return op; }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene
	{
		internal readonly SceneData m_Data;
		internal Scene(SceneData data) { m_Data = data; }
		public string name => m_Data?.name;
		public int buildIndex => m_Data?.buildIndex ?? -1;
		public int handle => m_Data?.handle ?? 0;
		public GameObject[] GetRootGameObjects() => m_Data == null ? new GameObject[0] : m_Data.roots.Where(g => g).ToArray();
		public override bool Equals(object o) => o is Scene s && s.m_Data == m_Data;
		public override int GetHashCode() => handle;
	}

	public static class SceneManager
	{
		sealed class PendingOp
		{
			internal AsyncOperation op;
			internal SceneData scene;
			internal bool unload, sync;
			internal LoadSceneMode mode;
			internal int framesWaited;
		}
		static readonly List<PendingOp> s_Pending = new List<PendingOp>();

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() => new Scene(Engine.ActiveScene);
		public static bool SetActiveScene(Scene scene)
		{
			if (scene.m_Data == null || !scene.m_Data.isLoaded) { Debug.LogError("SceneManager.SetActiveScene failed; scene is not loaded"); return false; }
			Engine.ActiveScene = scene.m_Data;
			return true;
		}
		public static Scene GetSceneAt(int index)
		{
			if (index < 0 || index >= Engine.Scenes.Count) throw new ArgumentException("Invalid scene index " + index);
			return new Scene(Engine.Scenes[index]);
		}
		/// <summary>
		/// Only an exact scene name matches here; Unity's GetSceneByName also accepts the scene's
		/// path.
		/// </summary>
		public static Scene GetSceneByName(string name) => new Scene(Engine.Scenes.FirstOrDefault(s => s.name == name));

		public static void LoadScene(string sceneName, LoadSceneMode mode) => Queue(SceneTable.Find(sceneName), sceneName, mode, true);
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => Queue(SceneTable.Find(sceneName), sceneName, mode, false);
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) => Queue(SceneTable.Find(sceneBuildIndex), "#" + sceneBuildIndex, mode, false);

		static AsyncOperation Queue(SceneTable.Entry entry, string asked, LoadSceneMode mode, bool sync)
		{
			if (entry == null)
			{
				Debug.LogError("Scene '" + asked + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
				return null;
			}
			var data = new SceneData { name = entry.name, buildIndex = entry.buildIndex };
			Engine.Scenes.Add(data);
			var p = new PendingOp { op = new AsyncOperation(), scene = data, mode = mode, sync = sync };
			s_Pending.Add(p);
			return p.op;
		}

		public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex) => Unload(Engine.Scenes.FirstOrDefault(s => s.buildIndex == sceneBuildIndex && s.isLoaded));
		public static AsyncOperation UnloadSceneAsync(string sceneName) => Unload(Engine.Scenes.FirstOrDefault(s => s.name == sceneName && s.isLoaded));
		public static AsyncOperation UnloadSceneAsync(Scene scene) => Unload(scene.m_Data != null && Engine.Scenes.Contains(scene.m_Data) ? scene.m_Data : null);
		static AsyncOperation Unload(SceneData data)
		{
			if (data == null || !data.isLoaded) { Debug.LogError("Scene to unload is invalid"); return null; }
			if (Engine.Scenes.Count(s => s.isLoaded) <= 1) { Debug.LogWarning("Unloading the last loaded scene " + data.name + " is not supported."); return null; }
			var p = new PendingOp { op = new AsyncOperation(), scene = data, unload = true };
			s_Pending.Add(p);
			return p.op;
		}

		public static void MergeScenes(Scene sourceScene, Scene destinationScene)
		{
			SceneData src = sourceScene.m_Data, dst = destinationScene.m_Data;
			if (src == null || dst == null || src == dst || !src.isLoaded || !dst.isLoaded) { Debug.LogError("MergeScenes: both scenes must be loaded and different"); return; }
			foreach (GameObject g in src.roots.ToList()) { src.roots.RemoveRef(g); Engine.AddRoot(g, dst); }
			RemoveScene(src);
		}
		public static void MoveGameObjectToScene(GameObject go, Scene scene)
		{
			if (go == null || scene.m_Data == null || !scene.m_Data.isLoaded || go.transform.parent != null) { Debug.LogError("MoveGameObjectToScene: needs a root object and a loaded scene"); return; }
			Engine.MoveRoot(go, scene.m_Data);
		}

		static void RemoveScene(SceneData s)
		{
			Engine.Scenes.Remove(s);
			s.isLoaded = false; s.live = false;
			if (Engine.ActiveScene == s) Engine.ActiveScene = Engine.Scenes.FirstOrDefault(x => x.isLoaded);
		}
		static void UnloadNow(SceneData s)
		{
			foreach (GameObject g in s.roots.ToList()) Engine.DestroyNow(g);
			RemoveScene(s);
		}

		// Called at the start of each frame: advances loads (in order; a load held by allowSceneActivation holds the ones after it).
		internal static void ProcessPending()
		{
			while (s_Pending.Count > 0)
			{
				PendingOp p = s_Pending[0];
				if (p.unload)
				{
					s_Pending.RemoveAt(0);
					if (p.scene.isLoaded) UnloadNow(p.scene);
					p.op.Complete();
					continue;
				}
				if (!p.sync)
				{
					p.framesWaited++;
					// Progress is a fixed 0.5 on the first frame and 0.9 from the second, whatever
					// the scene, unlike Unity, whose progress rises with the actual loading.
					if (p.framesWaited < 2) { p.op.m_Progress = 0.5f; return; }
					p.op.m_Progress = 0.9f;
					if (!p.op.allowSceneActivation) return;
				}
				s_Pending.RemoveAt(0);
				Activate(p.scene, p.mode);
				p.op.Complete();
			}
		}

		internal static void Activate(SceneData data, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single)
				foreach (SceneData other in Engine.Scenes.ToList())
					if (other != data && other.isLoaded) UnloadNow(other);
			if (!Engine.Scenes.Contains(data)) Engine.Scenes.Add(data);
			SceneTable.Build(data);
			data.isLoaded = true;
			if (mode == LoadSceneMode.Single || Engine.ActiveScene == null || !Engine.ActiveScene.isLoaded) Engine.ActiveScene = data;
			if (mode == LoadSceneMode.Single) Time.LevelLoaded();
			data.live = true;
			foreach (GameObject root in data.roots.ToList()) Engine.Refresh(root);
			sceneLoaded?.Invoke(new Scene(data), mode);
		}

		internal static void Reset()
		{
			s_Pending.Clear();
			sceneLoaded = null;
		}
	}
}
