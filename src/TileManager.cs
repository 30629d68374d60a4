/*
 * Builds a grid of GameTile records on Start, each holding its indices and world corner and center
 * positions. It then marks the tiles under the solution entry point's footprint as occupied by
 * that point. Queries map world positions to tiles, step by offsets, collect the tiles under a
 * footprint, and test whether a placeable fits at a tile. Occupancy lives on each tile's
 * occupyingObject. GetTilesOccupiedByPlaceable returns one shared list that the next call clears,
 * so callers that keep its contents must copy them.
 */
using UnityEngine;
using System.Collections.Generic;

public class TileManager : SyrotiaSingletonExisting<TileManager> {

	public Vector2 tileSize = Vector2.one;
	public Vector2 gridSize = new Vector2(20, 20);

	private GameTile[,] tiles;
	/// <summary>
	/// Reused for every query, so its contents are only valid until the next call.
	/// </summary>
	private List<GameTile> reusableTileList = new List<GameTile>(); // We use one single list for storing tile queries, so we don't have to allocate memory every time we ask for tiles.
	private Vector3 gridOffset = Vector3.zero;

	void Start ()
	{
		CreateGrid();
		RegisterEntryPoint();
	}

	void CreateGrid()
	{
		// With gridSize.x = 20 and tileSize 1: FloorToInt(10) = 10, so x = -10.5 and z = 0.5. This
		// places tile (0,0)'s corner at (-10.5, 0, 0.5) and its center at (-10, 0, 0) relative to
		// the transform.
		gridOffset = new Vector3(-Mathf.FloorToInt(gridSize.x * .5f * tileSize.x) - tileSize.x * .5f, 0, (tileSize.y * .5f));

		// The casts truncate a fractional grid size, for example 20.7 gives 20 tiles.
		tiles = new GameTile[(int) gridSize.x, (int) gridSize.y];
		for (int x=0; x<gridSize.x; x++)
		{
			for (int y=0; y<gridSize.y; y++)
			{
				GameTile tile = new GameTile();
				tiles[x, y] = tile;
				tile.x = x;
				tile.y = y;
				// The y index grows along -z, so later rows lie further toward negative z.
				tile.worldPosition = transform.position + gridOffset + new Vector3(tileSize.x * x, 0, -tileSize.y * y);
				tile.worldCenterPosition = tile.worldPosition + new Vector3(tileSize.x * .5f, 0, -tileSize.y * .5f);
			}
		}
	}

	void RegisterEntryPoint()
	{
		IConveyor entryPoint = SolutionBuilder.GetEntryPoint();
		SolutionItem entryPointSolutionItem = entryPoint.GetTransform().GetComponent<SolutionItem>();
		// Flagged as part of the hint, so the remove input in StateCargoBayMove leaves the entry
		// point alone.
		entryPointSolutionItem.IsPartOfHint = true;

		SolutionFootprint footprint = entryPointSolutionItem.footprint;
        GameTile tile = entryPoint.GetTile();

        PlaceableObject occupyingObject = entryPoint.GetTransform().GetComponent<PlaceableObject>();
        if (occupyingObject == null)
        {
            Debug.LogError("[" + this + "] PlaceableObject on entry point is null!");
            return;
        }
        for (int i = 0; i < footprint.tiles.Count; i++)
        {
            SolutionFootprint.FootprintLocation loc = footprint.tiles[i];

            // Footprint cells that fall outside the grid come back null here and are skipped.
            GameTile newTileLocation = SyrotiaSingletonExisting<TileManager>.use.GetTileByCoords(tile.x + loc.x, tile.y + loc.y);
            if (newTileLocation != null)
            {
                newTileLocation.occupyingObject = occupyingObject;
            }
        }
	}

	void OnDrawGizmosSelected()
	{
		// Start may not have run yet in the editor, so the grid can still be missing.
		if (tiles == null) return;

		foreach (GameTile tile in tiles)
		{
			Gizmos.DrawSphere(tile.worldPosition, 0.08f);
			Gizmos.DrawSphere(tile.worldCenterPosition, 0.1f);
		}
	}

	public Vector3 WorldPositionToGridPosition(Vector3 worldPosition) {
		// Reverses CreateGrid's layout: x is shifted by the offset, and z is flipped so that grid
		// y grows as world z falls. With the transform at the origin, world (-10, 0, 0) gives
		// (0.5, 0, 0.5), which is tile (0,0).
		return new Vector3(worldPosition.x - gridOffset.x, worldPosition.y - gridOffset.y, transform.position.z - worldPosition.z + gridOffset.z);
	}

	public GameTile GetTileForWorldPosition(Vector3 worldPosition, bool clamp = false)
	{
		Vector3 worldPositionInGridSpace = WorldPositionToGridPosition(worldPosition);
		// World units are divided by the tile size before flooring to tile indices, as CreateGrid
		// lays them out. The clamp argument is not passed on, so any position outside the grid
		// gives null.
		int x = Mathf.FloorToInt(worldPositionInGridSpace.x / tileSize.x); ;
		int y = Mathf.FloorToInt(worldPositionInGridSpace.z / tileSize.y);

		return GetTileByCoords(x, y);
	}

	public GameTile GetTileFromOffset(GameTile gameTile, int x, int y, bool clamp = false)
	{
		return GetTileByCoords(gameTile.x + x, gameTile.y + y, clamp);
	}

	public GameTile GetTileByCoords(int x, int y, bool clamp = false)
	{
		// With clamp, x = -3 becomes 0 and x = 25 on a 20-wide grid becomes 19. Without clamp,
		// either returns null.
		if (x < 0 || x >= tiles.GetLength(0))
		{
			if (clamp)
			{
				x = Mathf.Clamp(x, 0, tiles.GetLength(0) - 1);
			}
			else
			{
				return null;
			}
		}

		if (y < 0 || y >= tiles.GetLength(1))
		{
			if (clamp)
			{
				y = Mathf.Clamp(y, 0, tiles.GetLength(1) - 1);
			}
			else
			{
				return null;
			}
		}

		return tiles[x, y];
	}

	public GameTile[] GetTilesUnderFootprint(GameTile hoverTile, SolutionFootprint footprint, bool clamp = false)
	{
		if (hoverTile == null)
		{
			Debug.LogError("[" + this + "] Passed tile was null!");
			return null;
		}

		// One entry per footprint cell. Without clamp an entry is null when its cell is off the
		// grid; with clamp, several entries may be the same edge tile.
		GameTile[] tilesInFootprint = new GameTile[footprint.tiles.Count];
		for (int i = 0; i < footprint.tiles.Count; i++)
		{
			SolutionFootprint.FootprintLocation loc = footprint.tiles[i];

			GameTile newTileLocation = SyrotiaSingletonExisting<TileManager>.use.GetTileByCoords(hoverTile.x + loc.x, hoverTile.y + loc.y, clamp);

			tilesInFootprint[i] = newTileLocation;
		}

		return tilesInFootprint;
	}

	public List<GameTile> GetTilesOccupiedByPlaceable(PlaceableObject currentItem)
	{
		reusableTileList.Clear();
		for (int x = 0; x < gridSize.x; x++)
		{
			for (int y = 0; y < gridSize.y; y++)
			{
				// Scans the whole grid, so the cost is width × height for every call.
				if (GetTileByCoords(x, y).occupyingObject == currentItem)
				{
					reusableTileList.Add(GetTileByCoords(x, y));
				}
			}
		}
		return reusableTileList;
	}

	public bool areTilesAvailable(PlaceableObject placeable, GameTile newCenterTile)
	{
		bool isPlaceable = true;
		// The placeable must carry a SolutionItem. Tiles it already occupies count as free, so
		// moving it onto some of its own tiles passes.
		foreach(SolutionFootprint.FootprintLocation loc in placeable.GetComponent<SolutionItem>().footprint.tiles)
		{
			GameTile currentTile = GetTileFromOffset(newCenterTile, loc.x, loc.y);
			
			if (currentTile == null)
			{
				// Any off-grid cell makes the footprint unplaceable. The loop still continues, but
				// the result cannot turn back to true.
				isPlaceable = false;
				continue;
			}

			if (currentTile.occupyingObject != null && currentTile.occupyingObject != placeable)
			{
				isPlaceable = false;
				continue;
			}
		}

		return isPlaceable;
	}
}
