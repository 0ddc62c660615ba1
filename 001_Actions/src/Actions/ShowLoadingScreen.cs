using HutongGames.PlayMaker;
using UnityEngine;
 
namespace Actions
{
[ActionCategory("GameLogic")]
[Tooltip("Service show loading mess")]
 
public class ShowLoadingScreen : FsmStateAction
{
	public override void Reset()
	{
	}
	
	// Code that runs on entering the state.
	public override void OnEnter()
	{
      // Only raises the flag; nothing here clears it again.
      Services.ShowLoading = true;
      Finish();
	}
}
}
