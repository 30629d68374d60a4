// Stand-in for UnityEngine's Mesh and MeshFilter (Unity's API, plain .NET implementation: bounds and blend shape names are kept, there is no geometry to draw).
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Mesh : Object
	{
		List<string> blendShapeNames = new List<string>();

		public Mesh()
		{
		}

		/// <summary>The box around the mesh in its own space; set it to give a placeholder mesh a size.</summary>
		public Bounds bounds { get; set; }

		/// <summary>Adds a frame to the named blend shape (a new shape when the name is new); only the name is kept.</summary>
		public void AddBlendShapeFrame(string shapeName, float frameWeight, Vector3[] deltaVertices, Vector3[] deltaNormals, Vector3[] deltaTangents)
		{
			if (!blendShapeNames.Contains(shapeName))
				blendShapeNames.Add(shapeName);
		}

		/// <summary>The index of the named blend shape, or -1.</summary>
		public int GetBlendShapeIndex(string blendShapeName)
		{
			return blendShapeNames.IndexOf(blendShapeName);
		}

	}

	public sealed class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }

		public Mesh mesh
		{
			get { return sharedMesh; }
			set { sharedMesh = value; }
		}
	}
}
