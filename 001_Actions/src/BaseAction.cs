/*
 * Base for actions that stay Running until something else changes their state.
 */
using System.Collections;
using UnityEngine;

public abstract class BaseAction : LogicAction
{
	public override IEnumerator Tick()
	{
		state = ActionState.Running;
		while (state == ActionState.Running)
		{
			yield return null;
		}
	}
}
