/*
 * Tints an item's meshes with a hologram shader while it is dragged, white when valid and red when
 * invalid. It restores the original shared materials once the item is placed.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlaceableValidityDisplayDefault : PlaceableValidityDisplayer
{
	/// <summary>
	/// Original shared material of each renderer, captured before the first tint.
	/// </summary>
	Dictionary<MeshRenderer, Material> savedMaterials = new Dictionary<MeshRenderer, Material>();

	MeshRenderer[] affectedRenderers;

	void GetRenderers()
	{
		// Runs only once, so the saved materials are the pre-tint ones.
		if (affectedRenderers != null) return;

		affectedRenderers = gameObject.FindComponentsInChildren<MeshRenderer>();
		foreach (MeshRenderer renderer in affectedRenderers)
		{
			Material previousMaterial = renderer.sharedMaterial;
			savedMaterials.Add(renderer, previousMaterial);
		}
	}

	protected override void OnValidityUpdate(bool valid)
	{
		GetRenderers();

		foreach(MeshRenderer renderer in affectedRenderers)
		{
			renderer.material.shader = ShaderFindUtility.hologramOverlay;
			// Reading material gives each renderer its own instance, so the shared asset is not
			// recoloured; red is scaled by 4 to push it above 1.
			renderer.material.SetColor(ShaderPropertiesUtility.hologramOverlayColor, valid ? Color.white : Color.red * 4f);
		}
	}
	
	protected override void OnPlace()
	{
		GetRenderers();

		foreach(KeyValuePair<MeshRenderer, Material> kvp in savedMaterials)
		{
			// The renderer's own copy made by reading material is destroyed before the shared one
			// returns.
			if (kvp.Key.sharedMaterial != kvp.Value) Destroy(kvp.Key.sharedMaterial);
			kvp.Key.sharedMaterial = kvp.Value;
		}
	}
}
