/*
 * Copies the current profile's InventoryIsLocked flag into an optional bool variable and finishes
 * at once; with no variable assigned it only finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;


namespace Actions
{
  [ActionCategory(ActionCategory.ScriptControl)]
  public class GetInvIsLocked : FsmStateAction
  {
    public FsmBool store;

    public override void Reset()
    {
      store = null;
    }

    public override void OnEnter()
    {
      if (store != null)
      {
        store.Value = Services.SaveLoad.CurrentProfile.InventoryIsLocked;
      }

      Finish();
    }
  }
}
