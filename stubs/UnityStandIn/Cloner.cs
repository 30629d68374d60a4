// Part of the engine stand-in: Instantiate as Unity does it, a deep clone of a GameObject tree
// whose serialized fields that point into the tree point at the clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace UnityStandIn
{
	internal static class Cloner
	{
		internal static UnityEngine.Object Clone(UnityEngine.Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
		{
			if (!original)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject sourceGo = original as GameObject;
			if ((object)sourceGo == null && original is Component)
				sourceGo = ((Component)original).gameObject;
			if ((object)sourceGo == null)
			{
				UnityEngine.Object copy = (UnityEngine.Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, new Dictionary<object, object>());
				copy.name = original.name + "(Clone)";
				return copy;
			}

			Dictionary<object, object> map = new Dictionary<object, object>();
			SceneData targetScene = (object)parent != null ? null : Player.SceneForNewObjects();
			Player.holdActivation++;
			GameObject cloneRoot;
			try
			{
				cloneRoot = CloneTree(sourceGo, map, targetScene, parent);
				foreach (KeyValuePair<object, object> pair in map.ToArray())
				{
					Component sourceComponent = pair.Key as Component;
					if ((object)sourceComponent != null && !(sourceComponent is Transform))
						CopyFields(sourceComponent, pair.Value, map);
				}
				cloneRoot.name = sourceGo.name + "(Clone)";
				Transform t = cloneRoot.transform;
				if (position.HasValue)
				{
					t.position = position.Value;
					t.rotation = rotation.Value;
				}
				else if ((object)parent != null && worldPositionStays)
				{
					t.position = sourceGo.transform.position;
					t.rotation = sourceGo.transform.rotation;
				}
			}
			finally
			{
				Player.holdActivation--;
			}
			Player.RefreshActivation(cloneRoot);
			object result;
			map.TryGetValue(original, out result);
			return (UnityEngine.Object)result;
		}

		static GameObject CloneTree(GameObject source, Dictionary<object, object> map, SceneData scene, Transform parent)
		{
			GameObject clone = Player.MakeAsset(() => new GameObject(source.name));
			clone.SetActiveSilently(source.activeSelf);
			clone.tag = source.tag;
			clone.layer = source.layer;
			map[source] = clone;
			Transform sourceTransform = source.transform;
			if (sourceTransform is RectTransform)
				clone.AddComponent<RectTransform>();
			Transform cloneTransform = clone.transform;
			map[sourceTransform] = cloneTransform;
			if ((object)parent != null)
				cloneTransform.SetParent(parent, false);
			else if (scene != null)
				clone.MoveToScene(scene);
			cloneTransform.localPosition = sourceTransform.localPosition;
			cloneTransform.localRotation = sourceTransform.localRotation;
			cloneTransform.localScale = sourceTransform.localScale;
			if (sourceTransform is RectTransform)
				CopyFields(sourceTransform, cloneTransform, map);
			foreach (Component component in source.components)
			{
				if (component is Transform || component.destroyed)
					continue;
				Component copy = (Component)Activator.CreateInstance(component.GetType(), true);
				clone.AttachComponent(copy);
				map[component] = copy;
			}
			foreach (Transform child in sourceTransform.children)
				CloneTree(child.gameObject, map, null, cloneTransform);
			return clone;
		}

		static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(object) && t != typeof(UnityEngine.Object); t = t.BaseType)
			{
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute)) || field.IsLiteral)
						continue;
					if (field.IsPublic || field.GetCustomAttribute<SerializeField>() != null || t.Assembly == typeof(Cloner).Assembly)
						yield return field;
				}
			}
		}

		static void CopyFields(object source, object target, Dictionary<object, object> map)
		{
			foreach (FieldInfo field in SerializedFields(source.GetType()))
			{
				if (field.DeclaringType == typeof(Component) || field.DeclaringType == typeof(Transform))
					continue;
				object value = field.GetValue(source);
				field.SetValue(target, CopyValue(value, field.FieldType, map));
			}
		}

		static object CopyValue(object value, Type declared, Dictionary<object, object> map)
		{
			if (value == null)
				return null;
			UnityEngine.Object unityObject = value as UnityEngine.Object;
			if ((object)unityObject != null)
			{
				object mapped;
				return map.TryGetValue(unityObject, out mapped) ? mapped : unityObject;
			}
			Type type = value.GetType();
			// Delegates go to the clone unchanged and are shared with the source; Unity's
			// serializer stores no delegate fields, so a Unity clone does not receive them.
			if (type.IsPrimitive || type.IsEnum || value is string || value is Delegate)
				return value;
			if (type.IsArray)
			{
				Array array = (Array)value;
				Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(CopyValue(array.GetValue(i), type.GetElementType(), map), i);
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)value;
				IList copy = (IList)Activator.CreateInstance(type);
				Type element = type.GetGenericArguments()[0];
				foreach (object item in list)
					copy.Add(CopyValue(item, element, map));
				return copy;
			}
			if (type.IsValueType)
				return value;
			if (type.IsDefined(typeof(SerializableAttribute)))
			{
				object copy = Activator.CreateInstance(type, true);
				CopyFields(value, copy, map);
				return copy;
			}
			// An instance of a class not marked Serializable is shared by reference with the
			// source, where Unity's serializer does not copy such a field.
			return value;
		}
	}
}
