using HutongGames.PlayMaker;
using UnityEngine;
 
namespace Actions
{
[ActionCategory("GameLogic")]
[Tooltip("Service create instance")]
 
public class CreateServiceInstance : FsmStateAction
{
	public override void Reset()
	{
	}
	
	// Code that runs on entering the state.
	public override void OnEnter()
	{
      // Creates the Services instance and finishes in the same frame.
      Services.CreateInstance();
	  Finish();
	}
}
}
