using System;

/// <summary>
/// This attribute is used to mark methods that use the explicitly declared parameters to figure out what to inject.
/// Mono Methods marked with this attribute will be called by DependencyInjection.ResolveAllDependencies. Constructors
/// marked with this attribute can be invoked via DependencyInjection.ResolveConstructor.
/// </summary>
[AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor, AllowMultiple = false, Inherited = false)]
sealed class SimpleInjectAttribute : Attribute
{
	/// <summary>
	/// Null or empty means the method or constructor is injected for every hierarchy type.
	/// </summary>
	DependencyHierarchyType[] injectOnlyInHierarchy;

    public SimpleInjectAttribute()
    {
        
    }

    /// <summary>
    /// With no arguments params yields an empty array, which also means valid for all hierarchies.
    /// </summary>
    public SimpleInjectAttribute(params DependencyHierarchyType[] injectOnlyInHierarchy)
    {
		this.injectOnlyInHierarchy = injectOnlyInHierarchy;
    }

	/// <summary>
	/// True if the list is empty or contains the given hierarchy; otherwise false.
	/// </summary>
	public bool IsValidHierarchyForInjection(DependencyHierarchyType hierarchy)
	{
		// Check for default case where it's valid by default.
		if (injectOnlyInHierarchy == null || injectOnlyInHierarchy.Length < 1) return true;

		// Loop through the available hierarchies in this attribute to see if we are valid.
		for(int i = 0; i < injectOnlyInHierarchy.Length; i++)
		{
			if (hierarchy == injectOnlyInHierarchy[i])
				return true;
		}

		return false;
	}
}
