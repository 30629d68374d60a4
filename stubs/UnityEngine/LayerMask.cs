// Stand-in for UnityEngine's LayerMask (Unity's API, plain .NET implementation).

namespace UnityEngine
{
	/// <summary>A bit mask of layers. Layer names come from a table holding Unity's built-in names; the host adds the project's own with SetLayerName.</summary>
	public struct LayerMask
	{
		private static readonly string[] layerNames = CreateBuiltInNames();

		private int m_Mask;

		public int value
		{
			get { return m_Mask; }
			set { m_Mask = value; }
		}

		public static implicit operator int(LayerMask mask)
		{
			return mask.m_Mask;
		}

		public static implicit operator LayerMask(int intVal)
		{
			LayerMask mask = new LayerMask();
			mask.m_Mask = intVal;
			return mask;
		}

		/// <summary>Registers a project layer name (index 0..31), as the project's tag manager would.</summary>
		public static void SetLayerName(int layer, string layerName)
		{
			layerNames[layer] = layerName ?? "";
		}

		/// <summary>The layer index, or -1 when no layer has that name.</summary>
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName))
			{
				return -1;
			}
			for (int i = 0; i < layerNames.Length; i++)
			{
				if (layerNames[i] == layerName)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>The mask with the bits of the named layers; unknown names add nothing.</summary>
		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			if (layerNames == null)
			{
				return mask;
			}
			foreach (string name in layerNames)
			{
				int layer = NameToLayer(name);
				if (layer != -1)
				{
					mask |= 1 << layer;
				}
			}
			return mask;
		}

		private static string[] CreateBuiltInNames()
		{
			string[] names = new string[32];
			for (int i = 0; i < names.Length; i++)
			{
				names[i] = "";
			}
			names[0] = "Default";
			names[1] = "TransparentFX";
			names[2] = "Ignore Raycast";
			names[4] = "Water";
			names[5] = "UI";
			return names;
		}
	}
}
