/*
 * Removes an id from the hint system's player item list on state entry, then finishes.
 */
using HutongGames.PlayMaker;
 
namespace Actions
{
[ActionCategory("GameLogic")]
[Tooltip("Remove this gObj id. Or key, if not null")]
 
public class RemoveHintId : FsmStateAction
{
  public string key = null;
  
	public override void Reset()
	{
    key = null;
	}
	
	// Code that runs on entering the state.
	public override void OnEnter()
	{
      // Keys of three characters or fewer fall back to the owner's name, matching AddIdToHint.
      if (key != null && key.Length > 3)
        HintsUtil.RemoveKeyFromPlayerItemList(key);
      else
        HintsUtil.RemoveKeyFromPlayerItemList(Owner.name);
      
      Finish();
	}
}
}
