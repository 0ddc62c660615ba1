/*
 * Sends fireEvent only when the save system's default-mode flag is set; in either case the action
 * then finishes on entry.
 */
using HutongGames.PlayMaker;
 
namespace Actions
{
[ActionCategory("GameLogic")]
[Tooltip("If default mode (no profiles), fire event")]
 
public class FireEventOnDefaultMode : FsmStateAction
{
  public FsmEvent fireEvent;
  
	public override void Reset()
	{
    fireEvent = null;
	}
	
	// Code that runs on entering the state.
	public override void OnEnter()
	{
      if (Services.SaveLoad.Flag_defaultMode)
      {
        Fsm.Event(fireEvent);
      }
      Finish();
	}
}
}
