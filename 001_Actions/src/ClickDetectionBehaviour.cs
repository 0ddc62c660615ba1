/*
 * Reports a mouse release on this object as done, but only while the behaviour is active and
 * enabled and the inventory holds no taken tool.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class ClickDetectionBehaviour : GameBehaviour
{
	private void OnMouseUp()
	{
		if (isActive && 
			enabled)
		{
			if (_hud.TabInventory.TakenTool == null)
			{
				OnDone (EventArgs.Empty);
			}
		}
	}
}
