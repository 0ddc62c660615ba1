/*
 * Removes the currently taken tool from the HUD inventory and reports Success.
 */
using System.Collections;
using UnityEngine;

public class TakenToolDestruction : LogicAction
{
	public override IEnumerator Tick()
	{
		Services.HUD.TabInventory.RemoveTool(Services.HUD.TabInventory.TakenTool, true, true);
		state = ActionState.Success;
		yield return null;
	}
}
