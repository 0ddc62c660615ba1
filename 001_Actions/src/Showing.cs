/*
 * Shows the target renderer and completes in the same frame.
 */
using System.Collections;
using UnityEngine;

public class Showing : LogicAction
{
	[SerializeField]
	private Renderer _target;

	public override IEnumerator Tick()
	{
		state = ActionState.Running;
		_target.Show();
		state = ActionState.Complete;
		yield return null;
	}
}
