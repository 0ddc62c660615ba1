/*
 * Turns off emission on the target particle emitter and completes.
 */
using System.Collections;
using UnityEngine;

public class StopEmitter : LogicAction
{
	[SerializeField]
	private ParticleEmitter _target;
	
	public override IEnumerator Tick ()
	{
		_target.emit = false;
		state = ActionState.Complete;
		yield return null;
	}
}
