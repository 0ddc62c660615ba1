/*
 * Adds a tool to the HUD inventory by name and reports Success at once.
 */
using System.Collections;
using UnityEngine;


public class AddTool : LogicAction
{
	[SerializeField]
	private string _name = string.Empty;

	public override IEnumerator Tick ()
	{
		Services.HUD.TabInventory.AddTool (_name);
		state = ActionState.Success;
		yield return null;
	}
}
