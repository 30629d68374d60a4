// The engine stand-in's player: the host-facing surface (start, frames, scene builders, assets)
// and the frame loop that sends Unity's messages in Unity's order. Not part of Unity's API.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace UnityStandIn
{
	public static class Player
	{
		/// <summary>Seconds each frame lasts (unscaled).</summary>
		public static float frameStep = 1f / 30f;

		internal static readonly Dictionary<string, Action<Scene>> sceneBuilders = new Dictionary<string, Action<Scene>>();
		internal static readonly List<string> buildScenes = new List<string>();
		static readonly List<(UnityEngine.Object target, float time)> pendingDestroys = new List<(UnityEngine.Object, float)>();
		static int assetDepth;
		static bool quitting;

		/// <summary>True once Application.Quit was called and the quit messages were sent.</summary>
		public static bool HasQuit { get; private set; }

		/// <summary>Registers the builder that fills the scene of that name when it loads; the first registered is build index 0.</summary>
		public static void RegisterScene(string name, Action<Scene> builder)
		{
			sceneBuilders[name] = builder;
			if (!buildScenes.Contains(name))
				buildScenes.Add(name);
		}

		/// <summary>Registers an asset that Resources.Load and LoadAll find under that path.</summary>
		public static void RegisterResource(string path, UnityEngine.Object asset)
		{
			Resources.Register(path, asset);
		}

		/// <summary>Objects made inside this call are assets (prefabs): in no scene, never awake, cloned by Instantiate.</summary>
		public static T MakeAsset<T>(Func<T> make)
		{
			assetDepth++;
			try
			{
				return make();
			}
			finally
			{
				assetDepth--;
			}
		}

		/// <summary>Sets Application.persistentDataPath.</summary>
		public static void SetPersistentDataPath(string path)
		{
			Directory.CreateDirectory(path);
			Application.persistentDataPathValue = path;
		}

		/// <summary>Runs the [RuntimeInitializeOnLoadMethod] methods of the loaded assemblies and loads the first scene.</summary>
		public static void Start(string firstScene = null)
		{
			RunInitializeMethods(RuntimeInitializeLoadType.SubsystemRegistration);
			RunInitializeMethods(RuntimeInitializeLoadType.AfterAssembliesLoaded);
			RunInitializeMethods(RuntimeInitializeLoadType.BeforeSplashScreen);
			RunInitializeMethods(RuntimeInitializeLoadType.BeforeSceneLoad);
			string name = firstScene ?? buildScenes.FirstOrDefault();
			if (name != null)
				SceneData.Load(name, LoadSceneMode.Single, null);
			RunInitializeMethods(RuntimeInitializeLoadType.AfterSceneLoad);
		}

		static void RunInitializeMethods(RuntimeInitializeLoadType when)
		{
			string engine = typeof(Player).Assembly.GetName().Name;
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				// Only script assemblies (those built against the engine) are searched, as in Unity.
				if (!assembly.GetReferencedAssemblies().Any(a => a.Name == engine))
					continue;
				Type[] types;
				try
				{
					types = assembly.GetTypes();
				}
				catch (ReflectionTypeLoadException)
				{
					continue;
				}
				foreach (Type type in types)
				{
					foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						RuntimeInitializeOnLoadMethodAttribute attribute = method.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>();
						if (attribute != null && attribute.loadType == when)
							method.Invoke(null, null);
					}
				}
			}
		}

		/// <summary>Runs one frame.</summary>
		public static void Frame()
		{
			SceneData.ApplyPendingLoads();
			Time.Advance(frameStep);
			foreach (Behaviour b in LiveBehaviours())
			{
				if (!b.started && b.awakened && b.isActiveAndEnabled)
				{
					b.started = true;
					Messages.Invoke(b, "Start");
				}
			}
			Send("Update");
			Coroutines.RunInvocations();
			Coroutines.Resume(false);
			Send("LateUpdate");
			SceneData.UpdateAsyncLoads();
			Send("OnGUI");
			Coroutines.Resume(true);
			ProcessDestroys();
			HostInput.EndFrame();
			if (quitting && !HasQuit)
				SendQuit();
		}

		/// <summary>Runs frames.</summary>
		public static void Frames(int count)
		{
			for (int i = 0; i < count && !HasQuit; i++)
				Frame();
		}

		/// <summary>Runs seconds of unscaled time.</summary>
		public static void Seconds(float seconds)
		{
			Frames(Mathf.CeilToInt(seconds / frameStep));
		}

		/// <summary>Runs frames until the condition holds; false when it did not within the limit.</summary>
		public static bool RunUntil(Func<bool> condition, float maxSeconds = 120f)
		{
			int frames = Mathf.CeilToInt(maxSeconds / frameStep);
			for (int i = 0; i < frames; i++)
			{
				if (condition())
					return true;
				if (HasQuit)
					return false;
				Frame();
			}
			return condition();
		}

		/// <summary>Ends the session as closing the player does: OnApplicationQuit to every behaviour.</summary>
		public static void Quit()
		{
			if (!HasQuit)
				SendQuit();
		}

		internal static void RequestQuit()
		{
			quitting = true;
		}

		static void SendQuit()
		{
			HasQuit = true;
			foreach (Behaviour b in UnityEngine.Object.live.OfType<Behaviour>().ToArray())
			{
				if (!b.destroyed && b.awakened)
					Messages.Invoke(b, "OnApplicationQuit");
			}
		}

		static IEnumerable<Behaviour> LiveBehaviours()
		{
			return UnityEngine.Object.live.OfType<Behaviour>().Where(b => b.gameObjectValue != null && b.gameObjectValue.liveActive).ToArray();
		}

		static void Send(string message)
		{
			foreach (Behaviour b in LiveBehaviours())
			{
				if (!b.destroyed && b.started && b.isActiveAndEnabled && b.gameObjectValue.liveActive)
					Messages.Invoke(b, message);
			}
		}

		internal static SceneData SceneForNewObjects()
		{
			if (assetDepth > 0)
				return null;
			return SceneData.ForNewObjects();
		}

		/// <summary>Sends Awake/OnEnable or OnDisable to the object and its children as their active state changed.</summary>
		internal static int holdActivation;

		internal static void RefreshActivation(GameObject go)
		{
			if (go.destroyed || holdActivation > 0)
				return;
			SceneData scene = go.RootSceneData();
			bool now = go.activeInHierarchy && scene != null && !scene.building;
			if (now != go.liveActive)
			{
				go.liveActive = now;
				if (!now)
					Coroutines.StopAll(go);
				foreach (Component c in go.components.ToArray())
				{
					if (now)
						Wake(c);
					else
						Disable(c);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
				RefreshActivation(child.gameObject);
		}

		static void Wake(Component c)
		{
			Behaviour b = c as Behaviour;
			if (c.destroyed || !c.gameObjectValue.liveActive)
				return;
			if (!c.awakened)
			{
				c.awakened = true;
				if (!(c is Transform))
					Messages.Invoke(c, "Awake");
			}
			if ((object)b != null && b.enabled && !b.enableSent && !b.destroyed && b.gameObjectValue.liveActive)
			{
				b.enableSent = true;
				Messages.Invoke(b, "OnEnable");
			}
		}

		static void Disable(Component c)
		{
			Behaviour b = c as Behaviour;
			if ((object)b != null && b.enableSent)
			{
				b.enableSent = false;
				Messages.Invoke(b, "OnDisable");
			}
		}

		internal static void ComponentAdded(Component c)
		{
			if (c.gameObjectValue.liveActive)
				Wake(c);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.destroyed || !b.gameObjectValue.liveActive)
				return;
			if (b.enabled)
				Wake(b);
			else
				Disable(b);
		}

		internal static void QueueDestroy(UnityEngine.Object target, float delay)
		{
			pendingDestroys.Add((target, Time.time + delay));
		}

		static void ProcessDestroys()
		{
			foreach (var pending in pendingDestroys.ToArray())
			{
				if (Time.time + 0.0001f < pending.time)
					continue;
				pendingDestroys.Remove(pending);
				if (!pending.target.destroyed)
					pending.target.DestroyNow();
			}
		}

		internal static void DestroyGameObject(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray())
				DestroyGameObject(child.gameObject);
			if (go.destroyed)
				return;
			Coroutines.StopAll(go);
			foreach (Component c in go.components.ToArray())
			{
				Disable(c);
				if (c.awakened && !(c is Transform))
					Messages.Invoke(c, "OnDestroy");
			}
			foreach (Component c in go.components)
			{
				c.destroyed = true;
				UnityEngine.Object.live.Remove(c);
			}
			go.liveActive = false;
			Transform parent = go.transform.parent;
			if ((object)parent != null)
				parent.children.Remove(go.transform);
			else if (go.sceneData != null)
				go.sceneData.roots.Remove(go);
			go.destroyed = true;
			UnityEngine.Object.live.Remove(go);
		}

		internal static void DestroyComponent(Component c)
		{
			MonoBehaviour behaviour = c as MonoBehaviour;
			if ((object)behaviour != null)
			{
				Coroutines.StopAll(behaviour);
				Coroutines.CancelInvoke(behaviour, null);
			}
			Disable(c);
			if (c.awakened)
				Messages.Invoke(c, "OnDestroy");
			c.destroyed = true;
			UnityEngine.Object.live.Remove(c);
			c.gameObjectValue.components.Remove(c);
		}

		/// <summary>Puts the engine back to a fresh start (tests).</summary>
		public static void Reset()
		{
			foreach (UnityEngine.Object o in UnityEngine.Object.live.ToArray())
				o.destroyed = true;
			UnityEngine.Object.live.Clear();
			pendingDestroys.Clear();
			Coroutines.Reset();
			SceneData.ResetAll();
			Resources.Reset();
			sceneBuilders.Clear();
			buildScenes.Clear();
			Time.ResetTime();
			HostInput.Reset();
			quitting = false;
			HasQuit = false;
		}
	}
}
