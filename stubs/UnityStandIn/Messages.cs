// Part of the engine stand-in: calls Unity's messages (Awake, Start, Update, ...) by reflection,
// as the engine does, on the most derived method of that name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace UnityStandIn
{
	public static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo Find(Type type, string name)
		{
			MethodInfo method;
			if (cache.TryGetValue((type, name), out method))
				return method;
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1)
					{
						method = m;
						break;
					}
				}
				if (method != null)
					break;
			}
			cache[(type, name)] = method;
			return method;
		}

		public static bool Has(object target, string name)
		{
			return Find(target.GetType(), name) != null;
		}

		/// <summary>Calls the message and returns what it returned (null when it has none).</summary>
		internal static object Call(object target, string name, object value)
		{
			MethodInfo method = Find(target.GetType(), name);
			if (method == null)
				return null;
			object[] arguments = method.GetParameters().Length == 0 ? null : new[] { value };
			try
			{
				return method.Invoke(target, arguments);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		/// <summary>Calls the message, starting a coroutine when it returns one (Start may); false when there is none.</summary>
		internal static bool Invoke(Component target, string name, object value = null)
		{
			MethodInfo method = Find(target.GetType(), name);
			if (method == null)
				return false;
			object result = Call(target, name, value);
			IEnumerator routine = result as IEnumerator;
			MonoBehaviour behaviour = target as MonoBehaviour;
			if (routine != null && (object)behaviour != null && !behaviour.destroyed)
				behaviour.StartCoroutine(routine);
			return true;
		}
	}
}
