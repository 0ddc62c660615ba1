using HutongGames.PlayMaker;
using UnityEngine;
 
namespace Actions
{
[ActionCategory("GameLogic")]
[Tooltip("Check if Game Mode is Expert")]
 
public class IsExpertMode : FsmStateAction
{
	public FsmBool store;
	
	// Our reset function for when we re-use or edit our action.
	public override void Reset()
	{
		store = null; 
	}
	
	// Code that runs on entering the state.
	public override void OnEnter()
	{
      // True only for Expert; every other game mode stores false.
      store.Value = Services.SaveLoad.CurrentProfile.GameMode == GameMode.Expert;	  
	  Finish();
	}
}
}
