/*
 * Destroys the target, which may be any Unity object, and completes.
 */
using System.Collections;
using UnityEngine;

public class Destruction : LogicAction
{
	[SerializeField]
	private Object _target;
	
	public override IEnumerator Tick()
	{
		state = ActionState.Running;
		Destroy(_target);
		state = ActionState.Complete;
		yield return null;
	}
}
