/*
 * Runs its single child once and swaps the outcome. A child Complete becomes Success and a child
 * Success becomes Complete, while any other child state leaves this action Running.
 */
using System.Collections;
using UnityEngine;

public class Inversion : Decorator
{
	public override IEnumerator Tick()
	{
		state = ActionState.Running;
		
		yield return _actionList[0].StartCoroutine( _actionList[0].Tick() );
		
		if (_actionList[0].state == ActionState.Complete)
		{
			state = ActionState.Success;
		}
		else if (_actionList[0].state == ActionState.Success)
		{
			state = ActionState.Complete;
		}
	}
}
