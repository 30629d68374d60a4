// Stand-in for UnityEngine's RenderSettings (Unity's API, plain .NET implementation: the scene's lighting values are kept, nothing is drawn).
namespace UnityEngine
{
	public static class RenderSettings
	{
		/// <summary>The skybox material in use; the host sets a scene's before the game reads it.</summary>
		public static Material skybox { get; set; }
		public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
		public static Color ambientSkyColor { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
		public static float ambientIntensity { get; set; } = 1f;
		public static bool fog { get; set; }
		public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);
		public static float fogDensity { get; set; } = 0.01f;
		public static float reflectionIntensity { get; set; } = 1f;
		public static Light sun { get; set; }
	}
}
