/*
 * Lets a built item be dragged over the tile grid and tracks which tiles its footprint occupies. A
 * drag runs OnDragStart, then OnDragHold on each step, then OnDragRelease. Start frees the item's
 * tiles and hides it from raycasts. Hold raycasts from the mouse, snaps the item and recomputes
 * validity. Release either claims the tiles and rebuilds the solution, or removes the item.
 * Validity changes reach listeners through onValidityUpdate, onPlace fires on a successful
 * release, and Move shifts an already placed item by a tile offset when the target tiles are free.
 */
using System.Collections.Generic;

using UnityEngine;

public class PlaceableObject : MonoBehaviour, IDraggable
{
	int savedLayer;
	LayerMask layerMask;

	SolutionItem attachedItem;
	/// <summary>
	/// One slot per footprint location, in the same order as attachedItem.footprint.tiles; a slot
	/// is null when its location falls off the grid.
	/// </summary>
	GameTile[] tilesUnderFootprint;

	GameTile _centerTileUnderFootprint;
	GameTile centerTileUnderFootprint
	{
		get
		{
			//on loaded solutions, we don't store the reference to the center tile yet, so use the blueprint instead
			if (_centerTileUnderFootprint == null)
				return SyrotiaSingletonExisting<TileManager>.use.GetTileByCoords(GetComponent<SolutionItem>().GetBlueprint().x, GetComponent<SolutionItem>().GetBlueprint().y, true);
			
			return _centerTileUnderFootprint;
		}
		set { _centerTileUnderFootprint = value; }
	}

	bool validPlacement;

	public System.Action<bool> onValidityUpdate;

	public System.Action onPlace;


	void Awake()
	{
		// Drag raycasts only hit objects on the Default layer.
		layerMask = LayerMask.GetMask("Default");
		
		attachedItem = gameObject.GetComponent<SolutionItem>();
		// Sized once from the footprint, so the footprint's tile count must not change after
		// Awake.
		tilesUnderFootprint = new GameTile[attachedItem.footprint.tiles.Count];
	}

	public SolutionItem GetSolutionItem()
	{
		return attachedItem;
	}

	public void OnDragStart()
	{
		savedLayer = gameObject.layer;
		// Moved to Ignore Raycast so the mouse ray in CheckSnapToTiles passes through the dragged
		// object onto the tiles behind it.
		gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");

		//reset tiles occupancy
		if(tilesUnderFootprint != null)
		{
			foreach(GameTile tile in tilesUnderFootprint)
			{
				// Only tiles this object claims are freed, so another item's claim is left alone.
				if(tile != null && tile.occupyingObject == this)
				{
					tile.occupyingObject = null;
				}
			}
		}

		// Forced so listeners get a false update even when validPlacement was already false, as on
		// a first drag.
		UpdateValidity(false, true);
	}

	public void OnDragHold()
	{
		bool newvalidity = CheckSnapToTiles();

		UpdateValidity(newvalidity);

		if (newvalidity != validPlacement)
		{
			validPlacement = newvalidity;
			UpdateValidity(newvalidity);
		}
	}

	public void OnDragRelease()
	{
		bool newvalidity = CheckSnapToTiles();

		UpdateValidity(newvalidity);

		// Reads the flag that UpdateValidity has just set, so it matches newvalidity.
		if (validPlacement)
		{
			if(tilesUnderFootprint != null)
			{
				foreach(GameTile tile in tilesUnderFootprint)
				{
					if(tile != null)
					{
						tile.occupyingObject = this;
					}
				}
			}

			// The layer is restored only here, because the invalid branch destroys the object.
			gameObject.layer = savedLayer;

			if (onPlace != null) onPlace();
			
			SolutionBuilder.ParseSolution();
		}
		else
		{
			// An invalid drop destroys the object instead of returning it to its previous tiles.
			Remove();
		}
	}

	public void Remove()
	{
		if(tilesUnderFootprint != null)
		{
			foreach(GameTile tile in tilesUnderFootprint)
			{
				if(tile != null && tile.occupyingObject == this)
				{
					tile.occupyingObject = null;
				}
			}
		}

		if (attachedItem != null)
		{
			SolutionBuilder.RemoveSolutionItem(attachedItem);
		}
		
		Destroy(gameObject);
	}

	private bool CheckSnapToTiles()
	{
		// Clears the stored center; while it is null, the property getter falls back to the
		// blueprint's coordinates.
		centerTileUnderFootprint = null;

		for (int i = 0; i < tilesUnderFootprint.Length; i++)
		{
			// Every slot is reset, so a missed ray leaves no tiles from the last step to be
			// claimed.
			tilesUnderFootprint[i] = null;
		}
		
		bool validPlacement = true;
		
		// Distance along the ray at which the object floats when the ray hits nothing.
		float defaultDistance = 8f;

		Ray ray = SyrotiaCamera.mainCamera.ScreenPointToRay(InputManager.MousePosition);
		RaycastHit hitInfo;
		// The ray is 50 units long and tests only the Default layer.
		if (Physics.Raycast(ray, out hitInfo, 50f, layerMask))
		{
			GameTile tileLookingAt = TileManager.use.GetTileForWorldPosition(hitInfo.point);

			if (tileLookingAt == null)
			{
				validPlacement = false;
			}
			else 
			{
				for (int i = 0; i < attachedItem.footprint.tiles.Count; i++)
				{
					SolutionFootprint.FootprintLocation location = attachedItem.footprint.tiles[i];

					// Footprint locations are offsets from the hovered tile: offset (1,-1) on tile
					// (4,4) checks tile (5,3).
					GameTile tileInQuestion = TileManager.use.GetTileByCoords(tileLookingAt.x + location.x, tileLookingAt.y + location.y, false);

					// Invalid if a location is off the grid or held by another object; tiles this
					// object holds count as free.
					if (tileInQuestion == null)
					{
						validPlacement = false;
					}
					else if (tileInQuestion.occupyingObject != null && tileInQuestion.occupyingObject != this)
					{
						validPlacement = false;
					}

					// Written even when invalid, but OnDragRelease only claims tiles after a valid
					// result.
					tilesUnderFootprint[i] = tileInQuestion;

					if (location.isCenter && tileInQuestion != null)
					{
						centerTileUnderFootprint = tileInQuestion;
					}
				}
			}

			if (validPlacement && centerTileUnderFootprint != null)
			{
				// Snaps to the hovered tile's center; otherwise the object follows the ray's hit
				// point.
				transform.position = tileLookingAt.worldCenterPosition;
			}
			else
			{
				transform.position = ray.GetPoint(hitInfo.distance);
			}
		}
		else
		{
			validPlacement = false;
			transform.position = ray.GetPoint(defaultDistance);
		}

		// The local validPlacement shadows the field; only UpdateValidity writes the field.
		return validPlacement;
	}

	private void UpdateValidity(bool newValidity, bool force = false)
	{
		// Fires listeners only on a change, unless forced.
		if (newValidity != validPlacement || force)
		{
			validPlacement = newValidity;

			if (onValidityUpdate != null) onValidityUpdate(validPlacement);
		}
	}

	/// <summary>
	/// Frees the tiles the tile manager reports as held by this object. It then claims the tile at
	/// each footprint offset around the new center and snaps the object there. Nothing changes when
	/// areTilesAvailable returns false.
	/// </summary>
	public void Move(int x, int y)
	{
		List<GameTile> currTiles = TileManager.use.GetTilesOccupiedByPlaceable(this);
		List<SolutionFootprint.FootprintLocation> footPrint = GetComponent<SolutionItem>().footprint.tiles;
		
		GameTile newCenterTile = TileManager.use.GetTileFromOffset(centerTileUnderFootprint, x, y, true);

		if(TileManager.use.areTilesAvailable(this, newCenterTile))
		{
			foreach(GameTile currTile in currTiles)
			{
				currTile.occupyingObject = null;
			}

			centerTileUnderFootprint = newCenterTile;

			int i = 0;
			foreach (SolutionFootprint.FootprintLocation tile in footPrint)
			{
				GameTile occupiedTile = TileManager.use.GetTileFromOffset(newCenterTile, tile.x, tile.y, false);

				occupiedTile.occupyingObject = this;
				tilesUnderFootprint[i++] = occupiedTile;
			}

			transform.position = newCenterTile.worldCenterPosition;
		}
	}
}
