/*
 * Starts releasing the inventory's taken tool with the HUD cached in OnAwake, and reports Success
 * without waiting for the release.
 */
using System.Collections;
using UnityEngine;

public class ReleaseTakenTool : LogicAction
{	
	private IHUD _hud;
	
	protected override void OnAwake (System.Collections.Hashtable sdm)
	{
		_hud = Services.HUD;
	}
	
	public override IEnumerator Tick()
	{
		StartCoroutine(_hud.TabInventory.TakenTool.Release(0, false));
		state = ActionState.Success;
		yield return null;
	}
}
