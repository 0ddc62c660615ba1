/*
 * Stores in store whether the inventory currently has a tool taken, then finishes; store must be
 * assigned.
 */
using UnityEngine;
using HutongGames.PlayMaker;


[Tooltip("Check if any tool is current draged.")]
[ActionCategory("GameLogic")]
public class IsAnyToolTaken : FsmStateAction
{
  public FsmBool store;

  public override void Reset()
  {
    store = null;
  }

  public override void OnEnter()
  {
    store.Value = (Services.HUD.TabInventory.TakenTool != null);

    Finish();
  }
}
