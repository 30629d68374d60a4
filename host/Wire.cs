// Host helpers that stand in for what a scene or prefab file holds: objects with components, and
// the values of their serialized fields (private ones too), set as the editor would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

static class Wire
{
	const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	/// <summary>A new object under the parent (or a root of the scene being built).</summary>
	public static GameObject Go(string name, Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent, false);
		go.SetActive(active);
		return go;
	}

	/// <summary>A new object with one component.</summary>
	public static T Make<T>(string name, Transform parent = null, bool active = true) where T : Component
	{
		GameObject go = Go(name, parent, active);
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}

	/// <summary>Blank for every game component under the root, once the builder has wired its references.</summary>
	public static void BlankAll(GameObject root)
	{
		foreach (MonoBehaviour component in root.GetComponentsInChildren<MonoBehaviour>(true))
		{
			if (component.GetType().Assembly == typeof(GameStateManager).Assembly)
				Blank(component);
		}
	}

	static FieldInfo Field(Type type, string field)
	{
		for (Type t = type; t != null; t = t.BaseType)
		{
			FieldInfo info = t.GetField(field, Fields | BindingFlags.DeclaredOnly);
			if (info != null)
				return info;
		}
		throw new ArgumentException(type.Name + " has no field " + field);
	}

	/// <summary>Sets a serialized field by name.</summary>
	public static T Set<T>(T target, string field, object value)
	{
		FieldInfo info = Field(target.GetType(), field);
		if (value is IList list && info.FieldType.IsArray && !(value is Array && value.GetType() == info.FieldType))
		{
			Array array = Array.CreateInstance(info.FieldType.GetElementType(), list.Count);
			list.CopyTo(array, 0);
			value = array;
		}
		info.SetValue(target, value);
		return target;
	}

	public static object Get(object target, string field)
	{
		return Field(target.GetType(), field).GetValue(target);
	}

	static bool IsSerialized(FieldInfo field)
	{
		return !field.IsStatic && !field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute)) && (field.IsPublic || field.IsDefined(typeof(SerializeField)));
	}

	/// <summary>
	/// What an empty slot holds in a scene file: an empty string, list or array, a new serializable
	/// value, and for engine parts (Text, Image, Button, CanvasGroup, renderers, sounds...) a blank
	/// placeholder object, as the scene's blank art. References between the game's own objects are
	/// not touched: the builders wire them.
	/// </summary>
	public static void Blank(Component component)
	{
		for (Type t = component.GetType(); t != null && t.Assembly != typeof(Component).Assembly; t = t.BaseType)
		{
			foreach (FieldInfo field in t.GetFields(Fields | BindingFlags.DeclaredOnly))
			{
				if (!IsSerialized(field) || field.GetValue(component) != null)
					continue;
				object value = BlankValue(field.FieldType, field.Name, component.transform);
				if (value != null)
					field.SetValue(component, value);
			}
		}
	}

	static object BlankValue(Type type, string name, Transform owner)
	{
		if (type == typeof(string))
			return "";
		if (type.IsArray)
			return Array.CreateInstance(type.GetElementType(), 0);
		if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			return Activator.CreateInstance(type);
		if (type == typeof(AnimationCurve))
			return AnimationCurve.Linear(0f, 0f, 1f, 1f);
		if (type == typeof(Sprite))
			return Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
		if (type == typeof(Material))
			return new Material(Shader.Find("Standard"));
		if (type == typeof(AudioClip))
			return AudioClip.Create(name, 44100, 1, 44100, false);
		if (type == typeof(GameObject))
			return Go(name, owner);
		if (type == typeof(Transform))
			return Go(name, owner).transform;
		if (typeof(Component).IsAssignableFrom(type) && type.Assembly == typeof(Component).Assembly && !type.IsAbstract)
			return Go(name, owner).AddComponent(type);
		if (type.Assembly == typeof(Component).Assembly && !typeof(UnityEngine.Object).IsAssignableFrom(type) && type.IsClass && type.GetConstructor(Type.EmptyTypes) != null)
			return Activator.CreateInstance(type);
		if (type.IsDefined(typeof(SerializableAttribute)) && type.IsClass && !typeof(UnityEngine.Object).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
			return Activator.CreateInstance(type);
		return null;
	}
}
