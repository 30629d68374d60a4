// Stand-in for UnityEngine.Object (Unity's API, plain .NET implementation): names, instance ids,
// destroyed-is-null comparison, deferred Destroy, Instantiate as a deep clone, Find by type.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityStandIn;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

	public class Object
	{
		static int nextInstanceId = 1;
		/// <summary>Every object not destroyed yet, in creation order.</summary>
		internal static readonly List<Object> live = new List<Object>();

		readonly int instanceId;
		string objectName = "";
		internal bool destroyed;

		public Object()
		{
			instanceId = nextInstanceId++;
			live.Add(this);
		}

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public int GetInstanceID()
		{
			return instanceId;
		}

		public override int GetHashCode()
		{
			return instanceId;
		}

		public override bool Equals(object other)
		{
			if (other == null)
				return destroyed;
			Object otherObject = other as Object;
			if ((object)otherObject == null)
				return false;
			return this == otherObject;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		static bool IsNull(Object o)
		{
			return (object)o == null || o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a);
			bool bNull = IsNull(b);
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj))
				return;
			Player.QueueDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj))
				return;
			obj.DestroyNow();
		}

		/// <summary>Marks the object destroyed; GameObject and Component add their messages.</summary>
		internal virtual void DestroyNow()
		{
			destroyed = true;
			live.Remove(this);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component)
				go = ((Component)target).gameObject;
			if (IsNull(go))
				return;
			// A child is handled by moving its whole root in this stub, unlike Unity, which only
			// supports root objects and logs a warning for a child.
			go.transform.root.gameObject.MoveToScene(SceneManagement.SceneData.DontDestroyOnLoadScene);
		}

		public static Object Instantiate(Object original)
		{
			return Cloner.Clone(original, null, false, null, null);
		}

		public static Object Instantiate(Object original, Transform parent)
		{
			return Cloner.Clone(original, parent, false, null, null);
		}

		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
		{
			return Cloner.Clone(original, parent, instantiateInWorldSpace, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Clone(original, null, true, position, rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
		{
			return Cloner.Clone(original, parent, true, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Instantiate((Object)original, parent);
		}

		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
		{
			return (T)Instantiate((Object)original, parent, worldPositionStays);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Instantiate((Object)original, position, rotation);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			return (T)Instantiate((Object)original, position, rotation, parent);
		}

		/// <summary>Live objects of the type that are in a loaded scene and active (components: enabled too does not matter, as in Unity).</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			return live.Where(o => type.IsInstanceOfType(o) && IsActiveSceneObject(o)).ToArray();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
		}

		public static Object FindObjectOfType(Type type)
		{
			return FindObjectsOfType(type).FirstOrDefault();
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		static bool IsActiveSceneObject(Object o)
		{
			GameObject go = o as GameObject;
			if ((object)go == null && o is Component)
				go = ((Component)o).gameObject;
			if ((object)go == null)
				return !(o is Component);
			return go.activeInHierarchy && go.scene.IsValid();
		}
	}
}
