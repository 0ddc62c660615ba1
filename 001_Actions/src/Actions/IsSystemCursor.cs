/*
 * Copies the saved IsSystemCursor flag from the current profile into store and finishes; store
 * must be assigned, since it is not null-checked.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace Actions
{
  [Tooltip("Check if system cursor mode is saved.")]
  [ActionCategory("GameLogic")]
  public class IsSystemCursor : FsmStateAction
  {
    public FsmBool store;

    public override void Reset()
    {
      store = null;
    }

    public override void OnEnter()
    {
      store.Value = Services.SaveLoad.CurrentProfile.IsSystemCursor;

      Finish();
    }
  }
}
