/*
 * Recolors the target's hidden-object label in the HUD list, reusing its labelID; the target needs
 * a HiddenObject component.
 */
using System.Collections;
using UnityEngine;

public class ChangeHiddenLabelColor : LogicAction
{
	[SerializeField]
	private GameObject _target;
	[SerializeField]
	private Color _color = Color.white;
	
	public override IEnumerator Tick()
	{
		Services.HUD.TabList.ChangeLabelColor(_target, new HiddenObject.TextLabel(_target.GetComponent<HiddenObject>().labelID, _color));
		state = ActionState.Complete;
		yield return null;
	}
}
