// Stand-in for UnityEngine.SceneManagement (Unity's API, plain .NET implementation): scenes are
// filled by builders that the host registers under the scene's name; loads apply at the frame boundary.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityStandIn;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0,
		Additive = 1
	}

	/// <summary>The engine's record of one scene.</summary>
	internal class SceneData
	{
		static int nextHandle = 1;
		internal static readonly List<SceneData> loaded = new List<SceneData>();
		internal static SceneData active;
		static SceneData dontDestroyOnLoad;
		static readonly List<(string name, LoadSceneMode mode, AsyncOperation operation)> pendingLoads = new List<(string, LoadSceneMode, AsyncOperation)>();
		static readonly List<(string name, LoadSceneMode mode, AsyncOperation operation)> asyncLoads = new List<(string, LoadSceneMode, AsyncOperation)>();

		internal readonly int handle = nextHandle++;
		internal string name;
		internal int buildIndex = -1;
		internal bool isLoaded;
		internal bool building;
		internal readonly List<GameObject> roots = new List<GameObject>();

		internal static SceneData DontDestroyOnLoadScene
		{
			get
			{
				if (dontDestroyOnLoad == null)
					dontDestroyOnLoad = new SceneData { name = "DontDestroyOnLoad", isLoaded = true };
				return dontDestroyOnLoad;
			}
		}

		internal static SceneData ForNewObjects()
		{
			SceneData building = loaded.LastOrDefault(s => s.building);
			if (building != null)
				return building;
			if (active == null)
			{
				active = new SceneData { name = "Untitled", isLoaded = true };
				loaded.Add(active);
			}
			return active;
		}

		internal static void ResetAll()
		{
			loaded.Clear();
			active = null;
			dontDestroyOnLoad = null;
			pendingLoads.Clear();
			asyncLoads.Clear();
		}

		internal static void QueueLoad(string name, LoadSceneMode mode, AsyncOperation operation)
		{
			pendingLoads.Add((name, mode, operation));
		}

		internal static void QueueAsyncLoad(string name, LoadSceneMode mode, AsyncOperation operation)
		{
			asyncLoads.Add((name, mode, operation));
		}

		internal static void ApplyPendingLoads()
		{
			while (pendingLoads.Count > 0)
			{
				var load = pendingLoads[0];
				pendingLoads.RemoveAt(0);
				Load(load.name, load.mode, load.operation);
			}
		}

		/// <summary>Async loads advance each frame and stop at 0.9 until their activation is allowed.</summary>
		internal static void UpdateAsyncLoads()
		{
			foreach (var load in asyncLoads.ToArray())
			{
				load.operation.progressValue = Mathf.Min(0.9f, load.operation.progressValue + 0.3f);
				if (load.operation.progressValue >= 0.9f && load.operation.allowSceneActivation)
				{
					asyncLoads.Remove(load);
					pendingLoads.Add(load);
				}
			}
		}

		internal static void Load(string name, LoadSceneMode mode, AsyncOperation operation)
		{
			if (mode == LoadSceneMode.Single)
			{
				foreach (SceneData scene in loaded.ToArray())
					Unload(scene);
			}
			SceneData data = new SceneData { name = name, buildIndex = Player.buildScenes.IndexOf(name), building = true };
			loaded.Add(data);
			// The active scene changes here without raising SceneManager.activeSceneChanged, which
			// Unity raises when a loaded scene becomes the active one.
			if (mode == LoadSceneMode.Single || active == null)
				active = data;
			Action<Scene> builder;
			if (Player.sceneBuilders.TryGetValue(name, out builder))
				builder(new Scene(data));
			else
				Debug.Log("[Player] No builder for scene '" + name + "': loaded empty.");
			data.building = false;
			data.isLoaded = true;
			foreach (GameObject root in data.roots.ToArray())
				Player.RefreshActivation(root);
			if (operation != null)
				operation.Complete();
			SceneManager.RaiseSceneLoaded(new Scene(data), mode);
		}

		internal static void Unload(SceneData scene)
		{
			foreach (GameObject root in scene.roots.ToArray())
				Object.DestroyImmediate(root);
			scene.isLoaded = false;
			loaded.Remove(scene);
			if (active == scene)
				active = loaded.FirstOrDefault();
			SceneManager.RaiseSceneUnloaded(new Scene(scene));
		}
	}

	public struct Scene
	{
		internal readonly SceneData data;

		internal Scene(SceneData data)
		{
			this.data = data;
		}

		public int handle
		{
			get { return data == null ? 0 : data.handle; }
		}

		public string name
		{
			get { return data == null ? null : data.name; }
		}

		/// <summary>
		/// This stub builds the path from the scene's name under Assets/Scenes, whereas Unity
		/// returns the path of the scene asset itself, wherever it is.
		/// </summary>
		public string path
		{
			get { return data == null ? null : "Assets/Scenes/" + data.name + ".unity"; }
		}

		public int buildIndex
		{
			get { return data == null ? -1 : data.buildIndex; }
		}

		public bool isLoaded
		{
			get { return data != null && data.isLoaded; }
		}

		public bool IsValid()
		{
			return data != null;
		}

		public GameObject[] GetRootGameObjects()
		{
			return data == null ? new GameObject[0] : data.roots.ToArray();
		}

		public void GetRootGameObjects(List<GameObject> rootGameObjects)
		{
			rootGameObjects.Clear();
			rootGameObjects.AddRange(GetRootGameObjects());
		}

		public static bool operator ==(Scene a, Scene b)
		{
			return a.data == b.data;
		}

		public static bool operator !=(Scene a, Scene b)
		{
			return a.data != b.data;
		}

		public override bool Equals(object other)
		{
			return other is Scene && ((Scene)other).data == data;
		}

		public override int GetHashCode()
		{
			return handle;
		}
	}

	public static class SceneManager
	{
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
		public static event UnityAction<Scene> sceneUnloaded;
		public static event UnityAction<Scene, Scene> activeSceneChanged;

		internal static void RaiseSceneLoaded(Scene scene, LoadSceneMode mode)
		{
			if (sceneLoaded != null)
				sceneLoaded(scene, mode);
		}

		internal static void RaiseSceneUnloaded(Scene scene)
		{
			if (sceneUnloaded != null)
				sceneUnloaded(scene);
		}

		public static Scene GetActiveScene()
		{
			return new Scene(SceneData.active);
		}

		public static bool SetActiveScene(Scene scene)
		{
			if (!scene.isLoaded)
				return false;
			Scene previous = GetActiveScene();
			SceneData.active = scene.data;
			if (activeSceneChanged != null)
				activeSceneChanged(previous, scene);
			return true;
		}

		public static Scene GetSceneByName(string name)
		{
			return new Scene(SceneData.loaded.FirstOrDefault(s => s.name == name));
		}

		static string NameOf(int buildIndex)
		{
			return Player.buildScenes[buildIndex];
		}

		public static void LoadScene(string sceneName)
		{
			LoadScene(sceneName, LoadSceneMode.Single);
		}

		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			Debug.Log("[SceneManager] LoadScene " + sceneName + " (" + mode + ")");
			SceneData.QueueLoad(sceneName, mode, null);
		}

		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
		{
			LoadScene(NameOf(sceneBuildIndex), mode);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			return LoadSceneAsync(sceneName, LoadSceneMode.Single);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			Debug.Log("[SceneManager] LoadSceneAsync " + sceneName + " (" + mode + ")");
			AsyncOperation operation = new AsyncOperation();
			SceneData.QueueAsyncLoad(sceneName, mode, operation);
			return operation;
		}

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
		{
			return LoadSceneAsync(NameOf(sceneBuildIndex), mode);
		}

		public static AsyncOperation UnloadSceneAsync(string sceneName)
		{
			return UnloadSceneAsync(GetSceneByName(sceneName));
		}

		public static AsyncOperation UnloadSceneAsync(Scene scene)
		{
			AsyncOperation operation = new AsyncOperation();
			// The scene is unloaded at once and the operation is complete before it is returned,
			// unlike Unity, which unloads over later frames.
			if (scene.isLoaded)
				SceneData.Unload(scene.data);
			operation.Complete();
			return operation;
		}
	}
}
