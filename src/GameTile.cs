using UnityEngine;

/// <summary>
/// One grid cell; occupyingObject is set when a placed item's footprint covers it.
/// </summary>
public class GameTile {
	public int x = 0;
	public int y = 0;

	public Vector3 worldPosition;			// the bottom left position of the tile
	public Vector3 worldCenterPosition;		// the center position of the tile

	public PlaceableObject occupyingObject = null;

	public override string ToString ()
	{
		return string.Format ("[GameTile] {0}, {1}", x, y);
	}
}
