using UnityEngine;
using HutongGames.PlayMaker;

using Services;

namespace Actions
{
  /// <summary>
  /// Copies the profile's inventory-lock flag; an unassigned store is skipped.
  /// </summary>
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
        store.Value = SaveLoad.CurrentProfile.InventoryIsLocked;
      }

      Finish();
    }
  }
}
