/*
 * Sets Failure on every tick and yields one frame.
 */
using System.Collections;
using UnityEngine;

public class Failure : LogicAction
{
	public override IEnumerator Tick()
	{
		state = ActionState.Failure;
		yield return null;
	}
}
