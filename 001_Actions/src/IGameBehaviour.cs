/*
 * Holds the active flag and the collider switch that behaviours share. Turning the collider off
 * stores a BoxCollider's size and shrinks it to zero, and turning it on restores that size.
 * Setting isActive also drives colliderEnabled, and the scene disable and enable handlers do the
 * same.
 */
using UnityEngine;
using System;

public abstract class IGameBehaviour : Serializable
{
	protected bool _disableCollider;
	protected bool _isActive;
	
	public bool disableCollider
	{
		get { return _disableCollider; }
		set { _disableCollider = value; }
	}
	
	public bool isActive
	{
		get { return _isActive; }
		set { colliderEnabled = _isActive = value; }
	}

	private Vector3 _storedColliderSize = Vector3.zero;

	protected bool _colliderEnabled = true;
	public bool colliderEnabled
	{
		get { return _colliderEnabled; }
		set
		{
			// Unity's overloaded null check skips destroyed objects, and setting the current value
			// again changes nothing.
			if (this != null && _colliderEnabled != value)
			{
				if (_disableCollider) // Toggle only if this specific behaviour should toggle collider enabled.
				{
					// Colliders other than BoxCollider keep their size, but the flag still
					// changes.
					if (value)
					{
						var boxCol = collider as BoxCollider;

						if (boxCol != null)
						{
							boxCol.size = _storedColliderSize;
							_storedColliderSize = Vector3.zero;
						}
					}
					else
					{
						var boxCol = collider as BoxCollider;

						if (boxCol != null)
						{
							_storedColliderSize = boxCol.size;
							boxCol.size = Vector3.zero;
						}
					}
					
					// When _disableCollider is false, _colliderEnabled keeps its old value, so
					// later calls compare against that old state.
					_colliderEnabled = value;
				}
			}
		}
	}

	protected void OnSceneDisabling(GameObject sender, EventArgs e)
	{
		colliderEnabled = false;
	}
	
	protected void OnSceneEnabled(GameObject sender, EventArgs e)
	{
		colliderEnabled = true;
	}
}
