// Stand-in for UnityEngine.GameObject (Unity's API, plain .NET implementation): active state,
// tags, layers, scene membership, components with Unity's messages, Find.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityStandIn;

namespace UnityEngine
{
	public sealed partial class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Transform transformComponent;
		bool activeSelfValue = true;
		/// <summary>Set on roots only; children take their root's scene. Null for assets (prefabs).</summary>
		internal SceneData sceneData;
		/// <summary>Whether Unity's messages currently count this object as active (awake, enabled).</summary>
		internal bool liveActive;

		public string tag = "Untagged";
		/// <summary>
		/// Any int is kept here, unlike Unity, which accepts only layers 0 to 31 and logs an error
		/// for others.
		/// </summary>
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, new Type[0])
		{
		}

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			sceneData = Player.SceneForNewObjects();
			if (sceneData != null)
				sceneData.roots.Add(this);
			bool rect = components.Any(t => typeof(RectTransform).IsAssignableFrom(t));
			transformComponent = rect ? new RectTransform() : new Transform();
			AttachComponent(transformComponent);
			foreach (Type type in components)
			{
				if (!typeof(Transform).IsAssignableFrom(type))
					AddComponent(type);
			}
			Player.RefreshActivation(this);
		}

		public Transform transform
		{
			get { return transformComponent; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return activeSelfValue; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !activeSelfValue)
					return false;
				Transform parent = transformComponent.parent;
				return (object)parent == null || parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (destroyed || activeSelfValue == value)
				return;
			activeSelfValue = value;
			Player.RefreshActivation(this);
		}

		internal void SetActiveSilently(bool value)
		{
			activeSelfValue = value;
		}

		public Scene scene
		{
			get { return new Scene(RootSceneData()); }
		}

		internal SceneData RootSceneData()
		{
			Transform t = transformComponent;
			while ((object)t.parent != null)
				t = t.parent;
			return t.gameObject.sceneData;
		}

		/// <summary>Moves a root object into another scene.</summary>
		internal void MoveToScene(SceneData target)
		{
			if (sceneData != null)
				sceneData.roots.Remove(this);
			sceneData = target;
			if (target != null && !target.roots.Contains(this))
				target.roots.Add(this);
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		internal void AttachComponent(Component component)
		{
			component.gameObjectValue = this;
			components.Add(component);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			if (typeof(RectTransform).IsAssignableFrom(componentType))
			{
				if (transformComponent is RectTransform)
					return transformComponent;
				RectTransform rect = new RectTransform();
				rect.CopyFrom(transformComponent);
				int index = components.IndexOf(transformComponent);
				components[index] = rect;
				rect.gameObjectValue = this;
				transformComponent.destroyed = true;
				Object.live.Remove(transformComponent);
				transformComponent = rect;
				return rect;
			}
			// Only RequireComponent is honoured in this stub; Unity also refuses a second copy of
			// a component whose class is marked DisallowMultipleComponent.
			foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type required in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
				{
					if (required != null && GetComponent(required) == null)
						AddComponent(required);
				}
			}
			Component component = (Component)Activator.CreateInstance(componentType, true);
			AttachComponent(component);
			Player.ComponentAdded(component);
			return component;
		}

		internal IEnumerable<Component> Live(Type type)
		{
			return components.Where(c => !c.destroyed && type.IsInstanceOfType(c));
		}

		public Component GetComponent(Type type)
		{
			return Live(type).FirstOrDefault();
		}

		public T GetComponent<T>()
		{
			return Live(typeof(T)).OfType<T>().FirstOrDefault();
		}

		public Component GetComponent(string type)
		{
			return components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);
		}

		public bool TryGetComponent<T>(out T component)
		{
			component = GetComponent<T>();
			return component != null;
		}

		public T[] GetComponents<T>()
		{
			return Live(typeof(T)).OfType<T>().ToArray();
		}

		public void GetComponents<T>(List<T> results)
		{
			results.Clear();
			results.AddRange(Live(typeof(T)).OfType<T>());
		}

		public Component[] GetComponents(Type type)
		{
			return Live(type).ToArray();
		}

		/// <summary>Self first, then the children depth first; inactive objects only when asked.</summary>
		internal IEnumerable<GameObject> SelfAndDescendants(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
				yield break;
			yield return this;
			foreach (Transform child in transformComponent.children.ToArray())
			{
				foreach (GameObject go in child.gameObject.SelfAndDescendants(includeInactive))
					yield return go;
			}
		}

		/// <summary>The object itself is always searched, whatever includeInactive says (Unity's documented behaviour).</summary>
		IEnumerable<GameObject> SearchedForComponentInChildren(bool includeInactive)
		{
			return includeInactive || activeInHierarchy ? SelfAndDescendants(includeInactive) : new[] { this };
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return SearchedForComponentInChildren(includeInactive).SelectMany(go => go.Live(typeof(T))).OfType<T>().FirstOrDefault();
		}

		public Component GetComponentInChildren(Type type, bool includeInactive = false)
		{
			return SearchedForComponentInChildren(includeInactive).SelectMany(go => go.Live(type)).FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return SelfAndDescendants(includeInactive).SelectMany(go => go.Live(typeof(T))).OfType<T>().ToArray();
		}

		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
		{
			results.Clear();
			results.AddRange(GetComponentsInChildren<T>(includeInactive));
		}

		public void GetComponentsInChildren<T>(List<T> results)
		{
			GetComponentsInChildren<T>(false, results);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			return SelfAndDescendants(includeInactive).SelectMany(go => go.Live(type)).ToArray();
		}

		internal IEnumerable<GameObject> SelfAndAncestors(bool includeInactive)
		{
			for (Transform t = transformComponent; (object)t != null; t = t.parent)
			{
				if (includeInactive || t.gameObject.activeInHierarchy)
					yield return t.gameObject;
			}
		}

		public T GetComponentInParent<T>()
		{
			return GetComponentInParent<T>(false);
		}

		public T GetComponentInParent<T>(bool includeInactive)
		{
			return SelfAndAncestors(includeInactive).SelectMany(go => go.Live(typeof(T))).OfType<T>().FirstOrDefault();
		}

		public T[] GetComponentsInParent<T>(bool includeInactive = false)
		{
			return SelfAndAncestors(includeInactive).SelectMany(go => go.Live(typeof(T))).OfType<T>().ToArray();
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component component in components.ToArray())
			{
				if (component is MonoBehaviour && !component.destroyed)
					received |= Messages.Invoke(component, methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			foreach (Object o in Object.live.ToArray())
			{
				GameObject go = o as GameObject;
				if ((object)go == null || !go.activeInHierarchy || !go.scene.isLoaded)
					continue;
				if (name.Contains("/") ? go.transform.Path().EndsWith(name.TrimStart('/')) && (!name.StartsWith("/") || go.transform.Path() == name.TrimStart('/')) : go.name == name)
					return go;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array in this stub, unlike Unity, which
			// throws a UnityException.
			return Object.live.OfType<GameObject>().Where(go => go.tag == tag && go.activeInHierarchy && go.scene.isLoaded).ToArray();
		}

		internal override void DestroyNow()
		{
			if (destroyed)
				return;
			Player.DestroyGameObject(this);
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}
}
