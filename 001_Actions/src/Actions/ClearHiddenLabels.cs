/*
 * Removes the hidden-object labels from the HUD tab list, shows the inventory tools again, and
 * finishes in the same frame.
 */
using HutongGames.PlayMaker;
using UnityEngine;
 
namespace Actions
{
[ActionCategory("HiddenObject")]
[Tooltip("Clear HiddenObject labels from HUD.TabList.")]
 
public class ClearHiddenLabels : FsmStateAction
{
	public override void Reset()
	{
	}
	
	// Code that runs on entering the state.
	public override void OnEnter()
	{
    Services.HUD.TabList.RemoveHiddenLabels();
    Services.HUD.TabInventory.ShowTools();
		Finish();
	}
}
}
