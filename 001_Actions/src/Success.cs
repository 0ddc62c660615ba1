/*
 * Sets Success on every tick and yields one frame.
 */
using System.Collections;
using UnityEngine;

public class Success : LogicAction
{
	public override IEnumerator Tick ()
	{
		state = ActionState.Success;
		yield return null;
	}
}
