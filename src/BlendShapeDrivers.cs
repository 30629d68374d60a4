/*
 * Drives blend shape weights from the local Y position of helper transforms. Start scans the
 * direct children of driversRoot named "SHP-<shape>", looks up the blend shape of that name on the
 * target mesh, and maps each child's "SHP-<shape>_Value" child to that shape index. Update then
 * keeps each value transform on a 0–1 track along its parent's local Y and writes the position as
 * a 0–100 weight. OnDrawGizmos draws those tracks.
 */
using System.Collections.Generic;
using UnityEngine;

public class BlendShapeDrivers : MonoBehaviour
{
	[SerializeField]
	private Transform driversRoot;

	[SerializeField]
	private SkinnedMeshRenderer targetSkinnedMesh;

	/// <summary>
	/// This is keyed by the "_Value" transform rather than its SHP- parent, and it is filled only
	/// in Start.
	/// </summary>
	private Dictionary<Transform, int> blendShapeDrivers = new Dictionary<Transform, int>();

	private const string driverBonePrefix = "SHP-";

	private void Start()
	{
		if (driversRoot == null)
		{
			Debug.LogError("[" + this + "] No driver root transform found. Disabling.");
			base.enabled = false;
			return;
		}
		if (targetSkinnedMesh == null)
		{
			Debug.LogError("[" + this + "] No target SkinnedMeshRenderer found. Disabling.");
			base.enabled = false;
			return;
		}
		foreach (Transform item in driversRoot)
		{
			Transform item2 = item;
			string text = ((Object)item2).name;
			if (!text.StartsWith(driverBonePrefix))
			{
				Debug.LogWarning("[" + this + "] Names of transforms under driver root should only start with SHP-. Ignoring " + text);
				continue;
			}
			// Replace strips every occurrence of the prefix, not only the leading one.
			string name = text.Replace(driverBonePrefix, "");
			int blendShapeIndex = targetSkinnedMesh.sharedMesh.GetBlendShapeIndex(name);
			if (blendShapeIndex < 0)
			{
				Debug.LogWarning("[" + this + "] Did not find a blend shape named: " + name);
				continue;
			}
			string text2 = text + "_Value";
			Transform val = item2.Find(text2);
			if (val == null)
			{
				Debug.LogWarning("[" + this + "] " + $"Could not find driver value transform {text2}. It should be parented directly under {text}.");
				continue;
			}
			blendShapeDrivers.Add(val, blendShapeIndex);
		}
	}

	private void Update()
	{
		if (targetSkinnedMesh == null)
		{
			return;
		}
		foreach (KeyValuePair<Transform, int> blendShapeDriver in blendShapeDrivers)
		{
			// This also zeroes X and Z, so the driver can only slide along its parent's local Y.
			// For example, a y of 1.4 becomes (0, 1, 0) and gives a weight of 100.
			blendShapeDriver.Key.localPosition = Vector3.zero.ySet(Mathf.Clamp01(blendShapeDriver.Key.localPosition.y));
			targetSkinnedMesh.SetBlendShapeWeight(blendShapeDriver.Value, blendShapeDriver.Key.localPosition.y * 100f);
		}
	}

	private void OnDrawGizmos()
	{
		Gizmos.color = Color.blue;
		foreach (Transform key in blendShapeDrivers.Keys)
		{
			// The line runs one unit along the parent's up axis, which matches the 0–1 slide range
			// when the parent is unscaled.
			Gizmos.DrawLine(((Component)key.parent).transform.position, ((Component)key.parent).transform.position + ((Component)key.parent).transform.up);
			Gizmos.DrawSphere(((Component)key).transform.position, 0.02f);
		}
		Gizmos.color = Color.white;
	}
}
