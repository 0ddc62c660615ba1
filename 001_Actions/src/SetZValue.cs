/*
 * Moves the target to depth _zValue while keeping its x and y, and reports Success in the same
 * frame.
 */
using System.Collections;
using UnityEngine;

public class SetZValue : LogicAction
{
	[SerializeField]
	private Renderer _target;
	[SerializeField]
	private float _zValue;
	
	public override IEnumerator Tick ()
	{
		state = ActionState.Running; 
		_target.transform.position = new Vector3(_target.transform.position.x,
		                                         _target.transform.position.y, _zValue);
		state = ActionState.Success;
		yield return null;
	}
}
