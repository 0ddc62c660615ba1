/*
 * Shows a HUD message box for the given text unit and line, then reports Success.
 */
using UnityEngine;
using System.Collections;

public class ShowMessageBox : LogicAction
{
	[SerializeField]
	private string _unit = "message";
	[SerializeField]
	private string _line = string.Empty;
	
	public override IEnumerator Tick ()
	{
		Services.HUD.ShowMessageBox(_unit, _line);
		state = ActionState.Success;
		yield return null;
	}
}
