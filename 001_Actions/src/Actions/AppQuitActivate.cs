/*
 * Copies the bool into the services' app-quit flag once on state entry, then finishes.
 */
using HutongGames.PlayMaker;
 
namespace Actions
{
[ActionCategory("GameLogic")]
[Tooltip("Activate AppQuit handle")]
 
public class AppQuitActivate : FsmStateAction
{
  public FsmBool _value;
  
	public override void Reset()
	{
      _value = null; 
	}
	
	// Code that runs on entering the state.
	public override void OnEnter()
	{
      Services.AppQuitActivate = _value.Value;
      Finish();
	}
}
}
