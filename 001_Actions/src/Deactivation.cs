/*
 * Deactivates the target transform and reports Complete at once.
 */
using System.Collections;
using UnityEngine;

public class Deactivation : LogicAction
{
	[SerializeField]
	private Transform _target;

	public override IEnumerator Tick()
	{
		state = ActionState.Complete;
		_target.Deactivate();
		yield return null;
	}
}
