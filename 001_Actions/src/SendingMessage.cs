/*
 * Calls the method named _message on the target's components through SendMessage, then completes.
 */
using UnityEngine;
using System.Collections;

public class SendingMessage : LogicAction
{
	[SerializeField]
	private GameObject _target;
	[SerializeField]
	private string _message = string.Empty;
	
	public override IEnumerator Tick ()
	{
		_target.SendMessage(_message);
		state = ActionState.Complete;
		yield return null;
	}
}
