// Stand-in for UnityEngine.Rendering's Volume and VolumeProfile (Unity's API, plain .NET implementation: values are kept, no post-processing is applied).
namespace UnityEngine.Rendering
{
	/// <summary>A post-processing profile asset (its effect settings are not modelled).</summary>
	public class VolumeProfile : ScriptableObject
	{
	}

	public class Volume : MonoBehaviour
	{
		VolumeProfile profileInstance;

		public bool isGlobal = true;
		public float priority;
		public float weight = 1f;
		public VolumeProfile sharedProfile;

		/// <summary>This volume's own profile: made on first access as a copy of sharedProfile (empty without one), as in Unity; setting it replaces that copy.</summary>
		public VolumeProfile profile
		{
			get
			{
				if (profileInstance == null)
				{
					profileInstance = ScriptableObject.CreateInstance<VolumeProfile>();
					if (sharedProfile != null)
						profileInstance.name = sharedProfile.name + " (Instance)";
				}
				return profileInstance;
			}
			set { profileInstance = value; }
		}

	}
}
