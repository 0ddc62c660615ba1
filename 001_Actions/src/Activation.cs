/*
 * Activates the target transform, but when _casualOnly is set only for a Casual profile; it
 * completes either way.
 */
using System.Collections;
using UnityEngine;

public class Activation : LogicAction
{
	[SerializeField]
	private Transform _target;
	[SerializeField]
	private bool _casualOnly;
	
	public override IEnumerator Tick()
	{
		if (!_casualOnly || Services.SaveLoad.CurrentProfile.GameMode == GameMode.Casual)
		{
			_target.Activate();
		}
		state = ActionState.Complete;
		yield return null;
	}
}
