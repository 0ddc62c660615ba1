/*
 * Stores Application.loadedLevel, the build index of the last loaded scene, into an optional int
 * variable and finishes at once.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace Actions
{
  [ActionCategory(ActionCategory.ScriptControl)]
  public class GetCurrentLocation : FsmStateAction
  {
    public FsmInt store;

    public override void Reset()
    {
      store = null;
    }

    public override void OnEnter()
    {
      if (store != null)
      {
        store.Value = Application.loadedLevel;
      }

      Finish();
    }
  }
}
