/*
 * Makes a CoreTool draggable with the left button while the component is enabled. Pressing moves
 * it one unit toward negative z and removes its label, dragging follows the cursor at its current
 * z, and releasing returns it to _localOrigin. Hovering shows the label only when no tool is taken
 * and the item rests at its origin.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[RequireComponent(typeof(BoxColliderGear))]
[RequireComponent(typeof(BoxCollider))]
public class Item : CoreTool{
	
	void OnMouseDrag()
	{
		if(!enabled) return;
		if(Input.GetMouseButton(0))
		{
			Vector3 cursor = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			cursor.z = transform.position.z;
			transform.position = cursor;
		}
	}

	void OnMouseDown()
	{
		if(!enabled) return;
		
		if(Input.GetMouseButtonDown(0))
		{
			transform.localPosition += Vector3.forward * -1;
		}
		if (_textLabel != null)
			Destroy(_textLabel);
	}

	void OnMouseUp()
	{
		if(!enabled) return;
		
		if(Input.GetMouseButtonUp(0))
		{
			transform.localPosition += Vector3.forward * 1;
			transform.localPosition = _localOrigin;
		}
	}

	void OnMouseOver()
	{
		if(!enabled || Inventory.takenTool != null) return;
		if (transform.localPosition != _localOrigin || _textLabel != null)
			return;
		ShowLabel();
	}
	
	void OnMouseExit()
	{
		if(!enabled) return;
		HideLabel();
	}
}
