/*
 * Completes if CameraFade reports done and fails otherwise; it checks once without waiting.
 */
using System.Collections;
using UnityEngine;

public class IsLevelReady : LogicAction
{
	public override IEnumerator Tick ()
	{
		if (CameraFade.isComplete)
		{
			state = ActionState.Complete;
		}
		else
		{
			state = ActionState.Failure;
		}
		yield return null;
	}
}
