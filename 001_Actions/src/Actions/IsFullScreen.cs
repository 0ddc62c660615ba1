/*
 * Copies the saved IsFullScreen flag from the current profile into store and finishes; store must
 * be assigned, as it is not null-checked.
 */
using UnityEngine;
using HutongGames.PlayMaker;


namespace Actions
{
  [ActionCategory("GameLogic")]
  [Tooltip("Check if fullscreen mode is saved.")]
  public class IsFullScreen : FsmStateAction
  {
    public FsmBool store;

    public override void Reset()
    {
      store = null;
    }

    public override void OnEnter()
    {
      store.Value = Services.SaveLoad.CurrentProfile.IsFullScreen;

      Finish();
    }
  }
}
