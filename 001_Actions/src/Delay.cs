/*
 * Stays Running for _time seconds of scaled time, then completes.
 */
using System.Collections;
using UnityEngine;

public class Delay : LogicAction
{
	[SerializeField]
	private float _time = 1f;
	
	public override IEnumerator Tick()
	{
		state = ActionState.Running;
		yield return new WaitForSeconds(_time);
		state = ActionState.Complete;
	}
}
