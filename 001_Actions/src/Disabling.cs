/*
 * Disables the target behaviour and completes in the same frame it starts.
 */
using System.Collections;
using UnityEngine;

public class Disabling : LogicAction
{
	[SerializeField]
	private MonoBehaviour _target;
	
	public override IEnumerator Tick()
	{
		state = ActionState.Running;
		_target.enabled = false;
		state = ActionState.Complete;
		yield return null;
	}
}
