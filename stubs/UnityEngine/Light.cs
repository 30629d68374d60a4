// Stand-in for UnityEngine's Light, LightProbes and LightmapSettings (Unity's API, plain .NET implementation: values are kept, nothing is lit).
namespace UnityEngine
{
	public enum LightType
	{
		Spot = 0,
		Directional = 1,
		Point = 2,
		Area = 3
	}

	public enum LightShadows
	{
		None = 0,
		Hard = 1,
		Soft = 2
	}

	public sealed class Light : Behaviour
	{
		public LightType type { get; set; } = LightType.Point;
		public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
		public float intensity { get; set; } = 1f;
		public float range { get; set; } = 10f;
		public int cullingMask { get; set; } = -1;
	}

	/// <summary>A scene's baked light probes (kept as an object, never sampled).</summary>
	public sealed class LightProbes : Object
	{
		internal LightProbes()
		{
		}
	}

	public static class LightmapSettings
	{
		/// <summary>The light probes in use; the host may set each scene's before the game reads them.</summary>
		public static LightProbes lightProbes { get; set; }
	}
}
