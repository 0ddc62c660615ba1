using HutongGames.PlayMaker;
 
namespace Actions
{
[ActionCategory("GameLogic")]
[Tooltip("Refresh hint button")]
 
public class RefreshHintButton: FsmStateAction
{
	public override void Reset()
	{
	}
	
	// Code that runs on entering the state.
	public override void OnEnter()
	{
      // Finishes at once with no other effect.
      Finish();
	}
}
}
