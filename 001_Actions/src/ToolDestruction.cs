/*
 * Removes the named tool from the HUD inventory, using the HUD cached in OnAwake, and reports
 * Success.
 */
using System.Collections;
using UnityEngine;

public class ToolDestruction : LogicAction
{
	private IHUD _hud;
	[SerializeField]
	private string _toolName = string.Empty;
	
	protected override void OnAwake (System.Collections.Hashtable sdm)
	{
		_hud = Services.HUD;
	}
	
	public override IEnumerator Tick()
	{
		_hud.TabInventory.RemoveTool(_toolName, true);
		state = ActionState.Success;
		yield return null;
	}
}
