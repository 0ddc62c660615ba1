/*
 * Stores this object's world y position in the save-data hashtable and restores it on load,
 * leaving x and z unchanged.
 */
using UnityEngine;
using System.Collections;

public class ProfilesWindowBullet : Action
{
	protected override void OnSaving(Hashtable sdm)
	{
		base.OnSaving(sdm);
		sdm["transform.position.y"] = transform.position.y;
	}
	/// <summary>
	/// Called after the blackboard is loaded
	/// </summary>
	protected override void OnAwake(Hashtable sdm)
	{
		base.OnAwake(sdm);
		if (sdm != null)
		{
			Vector3 position = transform.position;
			// The unboxing cast needs the value saved as a float by OnSaving.
			position.y = (float)sdm["transform.position.y"];
			transform.position = position;
		} 
	}

}
