using HutongGames.PlayMaker;
using UnityEngine;
 
namespace Actions
{
[ActionCategory("GameLogic")]
[Tooltip("Add mg btn to stage")]
 
public class ThisIsMGLocation : FsmStateAction
{
	public override void Reset()
	{
	}
	
	// Code that runs on entering the state.
	public override void OnEnter()
	{
      // Hides the panel while this state is active; OnExit shows it again.
      Services.HUD.ThisIsMgPanel(false);
	  Finish();
      
      // Deactivates, not destroys, the ItemReleaseBlock clone if one is active.
      var go = GameObject.Find("ItemReleaseBlock(Clone)");
      if ( go != null ) go.SetActive(false);
	}
    // Code that runs on exit state
    public override void OnExit()
    {
      Services.HUD.ThisIsMgPanel(true);
      Finish();
    }
    
}
}
