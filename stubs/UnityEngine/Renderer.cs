// Stand-in for UnityEngine's Renderer, MeshRenderer, SkinnedMeshRenderer and SpriteRenderer (Unity's API, plain .NET implementation: values are kept, nothing is drawn).
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode
	{
		Off = 0,
		On = 1,
		TwoSided = 2,
		ShadowsOnly = 3
	}
}

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] slots = new Material[0];
		MaterialPropertyBlock propertyBlock;
		bool hasLocalBounds;
		Bounds explicitLocalBounds;

		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;

		/// <summary>Nothing is drawn, so no camera ever sees a renderer.</summary>
		public bool isVisible
		{
			get { return false; }
		}

		public Material sharedMaterial
		{
			get { return slots.Length > 0 ? slots[0] : null; }
			set { SetSlot(0, value); }
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])slots.Clone(); }
			set { slots = value == null ? new Material[0] : (Material[])value.Clone(); }
		}

		/// <summary>The first material, made this renderer's own copy on first access (as Unity does).</summary>
		public Material material
		{
			get { return InstanceAt(0); }
			set { SetSlot(0, value); }
		}

		/// <summary>All materials, each made this renderer's own copy on first access.</summary>
		public Material[] materials
		{
			get
			{
				Material[] result = new Material[slots.Length];
				for (int i = 0; i < slots.Length; i++)
					result[i] = InstanceAt(i);
				return result;
			}
			set { sharedMaterials = value; }
		}

		Material InstanceAt(int index)
		{
			if (index >= slots.Length)
				return null;
			Material shared = slots[index];
			if (shared == null)
				return null;
			if ((object)shared.instanceOwner == this)
				return shared;
			Material instance = new Material(shared);
			instance.name = shared.name.EndsWith(" (Instance)") ? shared.name : shared.name + " (Instance)";
			instance.instanceOwner = this;
			SetSlot(index, instance);
			return instance;
		}

		void SetSlot(int index, Material value)
		{
			// A new array each time: a cloned renderer may share the old one.
			int length = System.Math.Max(slots.Length, index + 1);
			Material[] copy = new Material[length];
			System.Array.Copy(slots, copy, slots.Length);
			copy[index] = value;
			slots = copy;
		}

		/// <summary>Keeps a copy of the block's values; null clears them.</summary>
		public void SetPropertyBlock(MaterialPropertyBlock properties)
		{
			if (properties == null)
			{
				propertyBlock = null;
				return;
			}
			MaterialPropertyBlock kept = new MaterialPropertyBlock();
			kept.CopyFrom(properties);
			propertyBlock = kept;
		}

		public void SetPropertyBlock(MaterialPropertyBlock properties, int materialIndex)
		{
			SetPropertyBlock(properties);
		}

		/// <summary>Fills dest with the values last set by SetPropertyBlock (empty when none).</summary>
		public void GetPropertyBlock(MaterialPropertyBlock dest)
		{
			if (dest == null)
				throw new System.ArgumentNullException("dest");
			dest.CopyFrom(propertyBlock);
		}

		public void GetPropertyBlock(MaterialPropertyBlock dest, int materialIndex)
		{
			GetPropertyBlock(dest);
		}

		/// <summary>Bounds in the object's own space: set here, or else those of its mesh or sprite.</summary>
		public Bounds localBounds
		{
			get
			{
				if (hasLocalBounds)
					return explicitLocalBounds;
				Bounds own;
				if (TryGetOwnLocalBounds(out own))
					return own;
				return new Bounds(Vector3.zero, Vector3.zero);
			}
			set
			{
				hasLocalBounds = true;
				explicitLocalBounds = value;
			}
		}

		internal virtual bool TryGetOwnLocalBounds(out Bounds bounds)
		{
			bounds = new Bounds(Vector3.zero, Vector3.zero);
			return false;
		}

		/// <summary>The world-space box around the local bounds, through the transform.</summary>
		public Bounds bounds
		{
			get
			{
				Bounds local = localBounds;
				Transform t = transform;
				Vector3 min = local.min;
				Vector3 max = local.max;
				Bounds world = new Bounds(t.TransformPoint(min), Vector3.zero);
				for (int i = 1; i < 8; i++)
				{
					Vector3 corner = new Vector3((i & 1) != 0 ? max.x : min.x, (i & 2) != 0 ? max.y : min.y, (i & 4) != 0 ? max.z : min.z);
					world.Encapsulate(t.TransformPoint(corner));
				}
				return world;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
		internal override bool TryGetOwnLocalBounds(out Bounds bounds)
		{
			MeshFilter filter = GetComponent<MeshFilter>();
			if (filter != null && filter.sharedMesh != null)
			{
				bounds = filter.sharedMesh.bounds;
				return true;
			}
			return base.TryGetOwnLocalBounds(out bounds);
		}
	}

	public class SkinnedMeshRenderer : Renderer
	{
		readonly Dictionary<int, float> blendShapeWeights = new Dictionary<int, float>();

		public Mesh sharedMesh { get; set; }

		public void SetBlendShapeWeight(int index, float value)
		{
			blendShapeWeights[index] = value;
		}

		internal override bool TryGetOwnLocalBounds(out Bounds bounds)
		{
			if (sharedMesh != null)
			{
				bounds = sharedMesh.bounds;
				return true;
			}
			return base.TryGetOwnLocalBounds(out bounds);
		}
	}

	public enum SpriteDrawMode
	{
		Simple = 0,
		Sliced = 1,
		Tiled = 2
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
		public Vector2 size { get; set; }

		internal override bool TryGetOwnLocalBounds(out Bounds bounds)
		{
			if (sprite != null)
			{
				bounds = sprite.bounds;
				return true;
			}
			return base.TryGetOwnLocalBounds(out bounds);
		}
	}
}
