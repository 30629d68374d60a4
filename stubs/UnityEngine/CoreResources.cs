// Stand-in for UnityEngine.Resources and ScriptableObject (Unity's API, plain .NET implementation):
// assets registered by the host under a path, and text files under the build output's Resources/ folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityStandIn;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly List<(string path, Object asset)> assets = new List<(string, Object)>();
		static readonly string[] textExtensions = { ".txt", ".csv", ".xml", ".json", ".bytes", ".html", ".htm", ".yaml" };

		internal static void Register(string path, Object asset)
		{
			assets.Add((path.Trim('/'), asset));
		}

		internal static void Reset()
		{
			assets.Clear();
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			path = path.Trim('/');
			foreach (var entry in assets)
			{
				if (entry.path == path && systemTypeInstance.IsInstanceOfType(entry.asset) && entry.asset)
					return entry.asset;
			}
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			{
				TextAsset text = LoadTextFile(path);
				if (text != null)
					return text;
			}
			return null;
		}

		static TextAsset LoadTextFile(string path)
		{
			// Loose files beside the build output are read when Load is called, unlike Unity,
			// which loads Resources from data packed at build time.
			string basePath = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			foreach (string extension in textExtensions)
			{
				if (File.Exists(basePath + extension))
				{
					TextAsset text = new TextAsset(File.ReadAllText(basePath + extension));
					text.name = Path.GetFileName(path);
					assets.Add((path, text));
					return text;
				}
			}
			return null;
		}

		public static Object[] LoadAll(string path)
		{
			return LoadAll(path, typeof(Object));
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			return LoadAll(path, typeof(T)).Cast<T>().ToArray();
		}

		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			path = path.Trim('/');
			return assets.Where(e => (path == "" || e.path == path || e.path.StartsWith(path + "/")) && systemTypeInstance.IsInstanceOfType(e.asset) && e.asset)
				.Select(e => e.asset).Distinct().ToArray();
		}

		/// <summary>Every object not destroyed: scene objects (inactive too), prefabs and assets.</summary>
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			return Object.live.Where(o => type.IsInstanceOfType(o)).ToArray();
		}

		public static T[] FindObjectsOfTypeAll<T>() where T : Object
		{
			return FindObjectsOfTypeAll(typeof(T)).Cast<T>().ToArray();
		}

	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject instance = (ScriptableObject)Activator.CreateInstance(type, true);
			Messages.Call(instance, "Awake", null);
			Messages.Call(instance, "OnEnable", null);
			return instance;
		}

		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}
	}
}
