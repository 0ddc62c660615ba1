/*
 * Base for clickable scene behaviours. It shows its cursor icon while the mouse is over it and
 * toggles its collider on enable, disable and visibility changes. Once its goal is met it raises
 * onDone, which also makes it inactive. Whether the collider was disabled is saved, and on wake
 * with saved data that state is applied again.
 */
using System.Collections;
using UnityEngine;
using System;

public abstract class GameBehaviour : IGameBehaviour
{
	public event Handler onDone;
	
	protected HUDInstance _hud;
	
	protected CursorIcon _cursorIcon;
	
	public CursorIcon cursorIcon
	{
		get { return _cursorIcon; }
		set { _cursorIcon = value; }
	}

	protected override void OnSaving(Hashtable sdm)
	{
		// The inverse of the enabled flag is stored, so true means the collider was off.
		sdm["colliderWasDisabled"] = !_colliderEnabled;
	}

	protected override void OnAwake(Hashtable sdm)
	{
		_hud = Services.HUD;
		
		if (sdm != null)
		{
			// Assumes the saved map always holds this key, which OnSaving writes.
			var wasDisabled = (bool)sdm["colliderWasDisabled"];

			if (wasDisabled)
			{
				// The collider toggles only while _disableCollider is set, so the flag is forced
				// on just long enough to apply the saved disabled state and is then restored.
				var savedDisableCollider = _disableCollider;
				_disableCollider = true;
				colliderEnabled = false;
				_disableCollider = savedDisableCollider;
			}
		}
	}
	
	protected virtual void OnEnable()
	{
		if (_isActive)
		{
			colliderEnabled = true;
		}
	}
	
	protected virtual void OnDisable()
	{
		if (_disableCollider)
		{
			colliderEnabled = false;
		}
	}
	
	protected virtual void OnBecameVisible()
	{
		if (_isActive)
		{
			// Becoming visible re-enables only an active behaviour, while becoming invisible
			// always disables it, so an offscreen object takes no clicks.
			colliderEnabled = enabled = true;
		}
	}
	
	protected virtual void OnBecameInvisible()
	{
		colliderEnabled = enabled = false;
	}

	// This happen only if the mouse is over the gameobject. 
	protected void OnMouseOver()
	{
		if (enabled && 
			_isActive)
		{
            // While the inventory holds a taken tool, the cursor icon is left unchanged.
            if (_hud.TabInventory.TakenTool == null)
			{
				Services.Cursor.Icon = _cursorIcon;
			}
		}
	}

	// This happen only if the mouse leave gameobject's collider
	protected void OnMouseExit()
	{
		Services.Cursor.Icon = CursorIcon.Arrow;
	}

	protected virtual void OnDone(EventArgs e)
	{
		// Clearing _isActive and enabled before firing makes later mouse checks ignore this
		// behaviour, even while listeners run.
		_isActive = enabled = false;
		EventExtensions.Fire(onDone, gameObject, e);
	}
}
