/*
 * Stays Running until the chosen key is released while each required modifier is held; extra
 * modifiers do not block it.
 */
using System.Collections;
using UnityEngine;

public class KeyPress : LogicAction
{
	[SerializeField]
	private KeyCode _keyCode;
	[SerializeField]
	private bool _alt;
	[SerializeField]
	private bool _shift;
	[SerializeField]
	private bool _ctrl;

	public override IEnumerator Tick()
	{
		state = ActionState.Running;
		while (state == ActionState.Running)
		{
			if (Input.GetKeyUp(_keyCode))
			{
				// Each check passes when its modifier is not required or when either its left or
				// its right key is down.
				if (!_alt || (Input.GetKey(KeyCode.LeftAlt)) ||  (Input.GetKey(KeyCode.RightAlt)))
				{
					if (!_shift || (Input.GetKey(KeyCode.LeftShift)) ||  (Input.GetKey(KeyCode.RightShift)))
					{
						if (!_ctrl || (Input.GetKey(KeyCode.LeftControl)) ||  (Input.GetKey(KeyCode.RightControl)))
						{
							state = ActionState.Complete;
						}
					}
				}
			}
			yield return null;
		}
	}
}
