/*
 * Stores whether the HUD camera is enabled into StoreValue once on entry; later camera changes are
 * not tracked.
 */
using HutongGames.PlayMaker;
using UnityEngine;
 
namespace Actions
{
[ActionCategory("GameLogic")]
[Tooltip("Get HUD!!! camera status")]
 
public class GetGUIcameraStatus : FsmStateAction
{
  public FsmBool StoreValue  = null;
  
	public override void Reset()
	{
	}
	
	// Code that runs on entering the state.
	public override void OnEnter()
	{
      StoreValue.Value = Services.HUDCamera.enabled;
      Finish();
	}
}
}
