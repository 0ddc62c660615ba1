/*
 * Removes the HUD list's hidden labels; Tick never sets a state.
 */
using System.Collections;
using UnityEngine;

public class DestroyHiddenLabels : LogicAction
{
	public override IEnumerator Tick()
	{
		Services.HUD.TabList.RemoveHiddenLabels();
		yield	return null;
	}
}
