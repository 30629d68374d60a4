using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Static registry shared by every scene: bindings in the type dictionary persist across scene
/// loads until overwritten by a later BindReference of the same type.
/// </summary>
public static class DependencyInjection
{
	/// <summary>
	/// DeclaredOnly means inherited methods are found only on the type that declares them, so a
	/// base-class inject method is gathered once, not once per subclass.
	/// </summary>
	static BindingFlags methodBindingFlags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

	private class InjectableMethodData
	{
		public MethodInfo methodInfo;
		public SimpleInjectAttribute injectAttribute;

		public InjectableMethodData(MethodInfo methodInfo, SimpleInjectAttribute injectAttribute)
		{
			this.methodInfo = methodInfo;
			this.injectAttribute = injectAttribute;
		}
	}

	static List<InjectableMethodData> allInjectMethods = new List<InjectableMethodData>();
	/// <summary>
	/// Subset of allInjectMethods whose declaring type derives from MonoBehaviour; only these are
	/// invoked by ResolveAllDependencies.
	/// </summary>
	static List<InjectableMethodData> allMonoBehaviourInjectMethods = new List<InjectableMethodData>();

	/// <summary>
	/// Keyed by the static type argument given to BindReference, not the runtime type, so a lookup
	/// by a base or derived type finds nothing.
	/// </summary>
	static Dictionary<Type, object> instanceDictionary = new Dictionary<Type, object>();

	/// <summary>
	/// Call at startup to gather all methods using the InjectAttribute (gathering is done via reflection).
	/// </summary>
	public static void Initialize()
	{
		GatherAssemblyInjectables();
	}

	/// <summary>
	/// Looks through all classes in the assembly for methods with the Inject attribute using the above binding flags.
	/// </summary>
	static void GatherAssemblyInjectables()
	{
		// Clear out old methods.
		allInjectMethods.Clear();

		// Cycle through the assemblies in the domain.
		Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
		for (int i = 0; i < assemblies.Length; i++)
		{
			// We only inspect the code in the CSharp assembly, as it is usually the one we want.
			if (assemblies[i].GetName().Name != "Assembly-CSharp")
				continue;

			// Gather all the methods in the assembly that have a SimpleInjectAttribute attribute.
			foreach (Type type in assemblies[i].GetTypes())
			{
				// Attributes are looked up with inherit false, matching the attribute's Inherited
				// = false.
				var injectableMethods = type.GetMethods(methodBindingFlags).Where(m => m.GetCustomAttributes(typeof(SimpleInjectAttribute), false).Length > 0);
				Type monoBehaviourType = typeof(MonoBehaviour);

				foreach (MethodInfo injectMethod in injectableMethods)
				{
					// Overridable virtual methods are skipped, so a marked virtual or abstract
					// method is never registered; sealed overrides still pass.
					if (injectMethod.IsVirtual && !injectMethod.IsFinal)
						continue;

					SimpleInjectAttribute attribute = injectMethod.GetCustomAttributes(typeof(SimpleInjectAttribute), false)[0] as SimpleInjectAttribute;

					InjectableMethodData injectableMethodData = new InjectableMethodData(injectMethod, attribute);

					allInjectMethods.Add(injectableMethodData);

					// allMonoBehaviourInjectMethods is not cleared above, so calling Initialize
					// twice registers each MonoBehaviour method twice and invokes it twice per
					// resolve.
					if (injectMethod.DeclaringType.IsSubclassOf(monoBehaviourType))
						allMonoBehaviourInjectMethods.Add(injectableMethodData);
				}
			}
		}

		Debug.Log("Detected " + allInjectMethods.Count + " injection methods in assembly.");
	}

	/// <summary>
	/// Injects dependencies into all appropriate methods in a scene. Should be called after duplicable objects 
	/// are instantiated (especially when new scene is loaded).
	/// Injection methods use explicitly declared parameters in their methods to determine what to automatically inject.
	/// 
	/// void Inject(OtherMono otherMono, GameObject prefab) will attempt to pass the bound references to otherMono and prefab
	/// on all loaded components declaring such a method.
	/// </summary>
	public static void ResolveAllDependencies(DependencyHierarchyType dependencyHierarchy)
	{
		Debug.Log($"[DependencyInjection] Resolving dependencies. Hierarchy type: {dependencyHierarchy}");

		// Make sure all of the scene finders have run.
		SceneDependencyFinder[] finders = Resources.FindObjectsOfTypeAll<SceneDependencyFinder>();
		// Finders run first so their BindReference calls are in the dictionary before any
		// parameters are looked up.
		foreach (SceneDependencyFinder finder in finders)
		{
			finder.GatherReferences();
		}

		foreach(InjectableMethodData methodData in allMonoBehaviourInjectMethods)
		{
			if (!methodData.injectAttribute.IsValidHierarchyForInjection(dependencyHierarchy))
			{
				Debug.Log($"Skipping injection for {methodData.methodInfo.DeclaringType.ToString()} in hierarchy type " +
					$"{dependencyHierarchy.ToString()}.");
				continue;
			}

			MethodInfo injectMethod = methodData.methodInfo;
			// This method fetches all objects of the declared type. If the type is also abstract, you are out of luck.
			UnityEngine.Object[] objectsOfType = Resources.FindObjectsOfTypeAll(injectMethod.DeclaringType);
			if (objectsOfType.Length == 0)
			{
				continue;
			}

			ParameterInfo[] parameterInfos = injectMethod.GetParameters();
			bool fillSuccess = true;
			// Parameters are resolved once per method and the same array is shared by every
			// instance it is invoked on.
			object[] methodParameters = GetFilledParameterList(parameterInfos, out fillSuccess);
			// On failure the method is still invoked, with null in each unresolved parameter slot.
			if (!fillSuccess)
			{
				Debug.LogErrorFormat("[DependencyInjection] Injection failed for one or more parameters on function {0} of type {1}", 
					injectMethod.Name, injectMethod.DeclaringType.ToString());
			}

			foreach (UnityEngine.Object obj in objectsOfType)
			{
				var monoComponent = obj as Component;
				if (monoComponent != null && monoComponent.gameObject.scene.isLoaded && monoComponent.gameObject.scene.IsValid())
				{
					injectMethod.Invoke(monoComponent, methodParameters);
				}
			}
		}
	}

	/// <summary>
	/// Convenience methods that resolves the dependencies for a regular class constructor by getting the
	/// declared Type and seeing if it has any constructors with the Inject attribute. If so, invoke and return
	/// a new object of the constructor type.
	/// </summary>
	public static T ResolveConstructor<T>(DependencyHierarchyType dependencyHierarchy)
	{
		Type type = typeof(T);

		var constructors = type.GetConstructors(methodBindingFlags).Where(c => c.GetCustomAttributes(typeof(SimpleInjectAttribute), false).Length > 0);


		// Count() re-runs the reflection query each time it is called.
		if (constructors == null || constructors.Count() < 1)
		{
			Debug.LogError($"[DependencyInjection] No constructors marked with SimpleInjectAttribute on type {type.ToString()}. Returning default value of type.");
			return default(T);
		}

		if (constructors.Count() > 1)
		{
			Debug.LogError($"[DependencyInjection] Multiple constructors marked with SimpleInjectAttribute on type {type.ToString()}. Returning first.");
		}

		var constructor = constructors.First();
		SimpleInjectAttribute attributeComponent = constructor.GetCustomAttributes(typeof(SimpleInjectAttribute), false)[0] as SimpleInjectAttribute;

		// Early out when we aren't meant to inject for this hierarchy.
		if (!attributeComponent.IsValidHierarchyForInjection(dependencyHierarchy))
		{
			// Returns null for reference types, or the default value for value types, without
			// invoking any constructor.
			return default(T);
		}

		ParameterInfo[] parameterInfos = constructor.GetParameters();
		bool fillSuccess = true;
		object[] constructorParameters = GetFilledParameterList(parameterInfos, out fillSuccess);
		if (!fillSuccess)
		{
			Debug.LogErrorFormat("[DependencyInjection] Injection failed for one or more parameters on constructor of type {0}",
				constructor.DeclaringType.ToString());
		}

		// Cast the result of the invocation to the instantiated type.
		return (T)constructor.Invoke(constructorParameters);
	}

	static object[] GetFilledParameterList(ParameterInfo[] parameterInfos, out bool success)
	{
		object[] parameters = new object[parameterInfos.Length];

		success = true;

		for (int i = 0; i < parameterInfos.Length; i++)
		{
			object returnValue = null;
			// Every parameter is looked up, so one that is bound is filled even after an earlier
			// failure; each missing one logs its own error.
			success = GetParameterValue(parameterInfos[i].ParameterType, out returnValue) && success;
			parameters[i] = returnValue;
		}

		return parameters;
	}

	static bool GetParameterValue(Type targetType, out object returnValue)
	{
		returnValue = null;

		// First attempt to grab the type out of the easy-to-access dictionary.
		if (instanceDictionary != null && instanceDictionary.ContainsKey(targetType))
		{
			returnValue = instanceDictionary[targetType];
			return true;
		}

		Debug.LogError($"[DependencyInjection] No reference found for type: {targetType.ToString()}");
		return false;
	}

	public static void BindReference<T>(T instance)
	{
		Type type = typeof(T);

		if (instance == null)
		{
			Debug.LogError($"[DependencyInjection] Instance passed for type {type.ToString()} was null!");
			return;
		}

		// Rebinding a type replaces the earlier instance with a warning; the latest binding wins.
		if (instanceDictionary.ContainsKey(type))
		{
			Debug.LogWarning($"[DependencyInjection] Overwriting type:{type.ToString()} with new instance!");

			instanceDictionary[type] = instance;

			return;
		}

		instanceDictionary.Add(type, instance);
	}
}
