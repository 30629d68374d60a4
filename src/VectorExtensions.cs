using UnityEngine;

/// <summary>
/// Copies of a vector with one component replaced or changed.
/// </summary>
public static class VectorExtensions
{
	public static Vector2 xSet(this Vector2 vector, float x)
	{
		vector.x = x;
		return vector;
	}

	public static Vector3 ySet(this Vector3 vector, float y)
	{
		vector.y = y;
		return vector;
	}

	public static Vector3 zSet(this Vector3 vector, float z)
	{
		vector.z = z;
		return vector;
	}

	public static Vector3 yAdd(this Vector3 vector, float y)
	{
		vector.y += y;
		return vector;
	}
}
