// Stand-in for UnityEngine's RenderSettings (Unity's API, plain .NET implementation: the scene's lighting values are kept, nothing is drawn).
namespace UnityEngine
{
	public static class RenderSettings
	{
		/// <summary>The skybox material in use; the host sets a scene's before the game reads it.</summary>
		public static Material skybox { get; set; }
	}
}
