/*
 * Hides the target renderer and completes in the same frame.
 */
using System.Collections;
using UnityEngine;

public class Hiding : LogicAction
{
	[SerializeField]
	private Renderer _target;
	
	public override IEnumerator Tick()
	{
		state = ActionState.Running;
		_target.Hide();
		state = ActionState.Complete;
		yield return null;
	}
}
