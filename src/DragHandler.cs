using UnityEngine;

//The passive drag handler class that processes drag actions
public class DragHandler
{
	/// <summary>
	/// Comments are written in the style of the files' own.
	/// </summary>
	public float maxDistance = 10f;
	IDraggable currentDragItem;
	Camera dragCamera;
	bool skipMouseDown = false;

	/// <summary>
	/// The layers parameter is accepted but not read here. A null camera falls back to
	/// SyrotiaCamera.mainCamera.
	/// </summary>
	public DragHandler(Camera camera, float maxDistance, params string[] layers)
	{
		this.maxDistance = maxDistance;
		if(camera != null)
			dragCamera = camera;
		else
			dragCamera = SyrotiaCamera.mainCamera;
	}
	
	public void CheckDragging()
	{
		if(dragCamera == null)
		{
			skipMouseDown = false;
			return;
		}
		// skipMouseDown stops a press from clearing an item that DragItem assigned during this
		// same frame. The flag is reset at the end of every call.
		if(InputManager.Down && !skipMouseDown && currentDragItem == null)
			OnMouseDown();
		else if(InputManager.Up)
			OnMouseUp();
		
		if(InputManager.Dragging)
			OnMouseDrag();
		skipMouseDown = false;
	}
	
	protected void OnMouseDown()
	{
		currentDragItem = null;
	}

	protected void OnMouseDrag()
	{
		if(currentDragItem != null)
			currentDragItem.OnDragHold();
	}
	
	protected void OnMouseUp()
	{
		if(currentDragItem != null)
			currentDragItem.OnDragRelease();
		
		currentDragItem = null;
	}

	public void DragItem(IDraggable draggable)
	{
		if(draggable == null)
		{
			Debug.LogError("DragManager: Assigning null as drag item. Ignoring.");
			return;
		}
		
		// Any previous item gets its release callback before it is replaced, so only one item is
		// ever held.
		if(currentDragItem != null)
		{
			currentDragItem.OnDragRelease();
		}
		
		currentDragItem = draggable;
		skipMouseDown = true;
		draggable.OnDragStart();
	}
	
	public void ReleaseDragItem()
	{
		// This fires the release callback and clears currentDragItem, so a later mouse-up does not
		// release the item again.
		if(currentDragItem != null)
		{
			currentDragItem.OnDragRelease();
		}
		currentDragItem = null;
	}
	
	public bool IsDragging()
	{
		return currentDragItem != null;
	}
}
