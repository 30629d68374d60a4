// Stand-in for UnityEngine's Random (Unity's API, plain .NET implementation).
namespace UnityEngine
{
	/// <summary>One shared generator for the whole game, as in Unity.</summary>
	public static class Random
	{
		private static System.Random generator = new System.Random();

		/// <summary>A value in 0..1, both ends included.</summary>
		public static float value
		{
			get { return generator.Next(0, 16777217) / 16777216f; }
		}

		/// <summary>A float in min..max, both ends included.</summary>
		public static float Range(float minInclusive, float maxInclusive)
		{
			return minInclusive + (maxInclusive - minInclusive) * value;
		}

		/// <summary>An int in min..max-1; min when the two are equal.</summary>
		public static int Range(int minInclusive, int maxExclusive)
		{
			if (minInclusive < maxExclusive)
			{
				return minInclusive + generator.Next(maxExclusive - minInclusive);
			}
			if (minInclusive > maxExclusive)
			{
				return minInclusive - generator.Next(minInclusive - maxExclusive);
			}
			return minInclusive;
		}

		/// <summary>A point inside (or on) the sphere of radius 1.</summary>
		public static Vector3 insideUnitSphere
		{
			get
			{
				while (true)
				{
					Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (p.sqrMagnitude <= 1f)
					{
						return p;
					}
				}
			}
		}
	}
}
