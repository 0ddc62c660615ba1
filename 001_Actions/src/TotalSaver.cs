/*
 * Saves and restores a game object's renderer switch, active flag, destroyed flag and local
 * position. OnSaving writes them into the save map under fixed keys, and OnStart reads the same
 * keys back when saved data exists. Without saved data, OnStart can deactivate the object instead.
 */
using System;
using System.Collections;
using UnityEngine;

public class TotalSaver : Serializable
{
	[SerializeField]
	private bool _storeActiveState = true;
	public bool storeActiveState
	{
		get { return _storeActiveState; }
		set { _storeActiveState = value; }
	}
	
	[SerializeField]
	private bool _deactivateOnStart = false;
	public bool deactivateOnStart
	{
		get { return _deactivateOnStart; }
		set { _deactivateOnStart = value; }
	}
	
	private bool _gameObjectIsDestroyed = false;
	public bool gameObjectIsDestroyed
	{
		get { return _gameObjectIsDestroyed; }
		set { _gameObjectIsDestroyed = value; }
	}

	protected override void OnSaving(Hashtable sdm)
	{
		if (renderer != null)
		{
			sdm["renderer.enabled"] = renderer.enabled;
		}
		
		if (_storeActiveState)
		{
			// Written only when storeActiveState is on, and OnStart checks the same flag before
			// reading it.
			sdm["gameObject.active"] = gameObject.active;
		}

		sdm["_gameObjectIsDestroyed"] = _gameObjectIsDestroyed;
		// The local position goes in as a three-float array, x then y then z, and OnStart reads it
		// back in that order.
		float[] coords = new float[3];
		coords[0] = transform.localPosition.x;
		coords[1] = transform.localPosition.y;
		coords[2] = transform.localPosition.z;
		sdm["transform.position"] = coords;
	}

	protected override void OnStart(Hashtable sdm)
	{
		// If the saved data does exist.
		if (sdm != null)
		{
			// The key is read whenever a renderer is present, so the renderer must exist at both
			// save and load.
			if (renderer != null)
			{
				renderer.enabled = (bool)sdm["renderer.enabled"];
			}
			
			if (_storeActiveState)
			{
				gameObject.active = (bool) sdm["gameObject.active"];
				
				// An object saved as inactive is also deactivated through the transform.
				if (!gameObject.active)
				{
					transform.Deactivate();
				}
			}
			
			_gameObjectIsDestroyed = (bool)sdm["_gameObjectIsDestroyed"];

			// Destroy takes effect at the end of the frame, so the position below is still
			// applied.
			if (_gameObjectIsDestroyed)
			{
                Destroy(gameObject);
			}
			
			float[] coords = new float[3];
			coords = (float[]) sdm["transform.position"];
			
			Vector3 position = new Vector3(coords[0], coords[1],  coords[2]);

			transform.localPosition = position;
		}
		// If the saved data does not exist and _deactivateOnStart is true.
		else if (_deactivateOnStart)
		{
			// Runs only on a first load, when no saved data exists.
			transform.Deactivate();
		}
	}
}
