/*
 * Registers an id with the hint system's player item list on state entry, then finishes.
 */
using HutongGames.PlayMaker;
 
namespace Actions
{
[ActionCategory("GameLogic")]
[Tooltip("Add this gObj name, to id list in Hint System. Or key, if not null")]
 
public class AddIdToHint : FsmStateAction
{
  public string key = null;
  
	public override void Reset()
	{
    key = null;
	}
	
	// Code that runs on entering the state.
	public override void OnEnter()
	{
      // Keys of three characters or fewer, such as "abc", fall back to the owner's name.
      if (key != null && key.Length > 3)
        HintsUtil.AddKeyToPlayerItemList(key);
      else
        HintsUtil.AddKeyToPlayerItemList(Owner.name);
      
      Finish();
	}
}
}
