/*
 * Sets the HUD camera's enabled state once on state entry, then finishes.
 */
using HutongGames.PlayMaker;
 
namespace Actions
{
[ActionCategory("GameLogic")]
[Tooltip("Hide or Show HUD!!! Camera")]
 
public class HideGUIServiceCamera : FsmStateAction
{
  public FsmBool _value;

	public override void Reset()
	{
      _value = null; 
	}
	
	// Code that runs on entering the state.
	public override void OnEnter()
	{
      // Inverted: true disables the camera, false enables it.
      Services.HUDCamera.enabled = !_value.Value;
      Finish();
	}
}
}
