/*
 * Writes the constant 1 into an optional float variable and finishes immediately; nothing else
 * affects the value.
 */
using UnityEngine;
using HutongGames.PlayMaker;


namespace Actions
{

  [ActionCategory(ActionCategory.ScriptControl)]
  public class GetTimeDelayHint : FsmStateAction
  {
    public FsmFloat store;

    public override void Reset()
    {
      store = null;
    }

    public override void OnEnter()
    {
      if (store != null)
      {
        store.Value = 1f;
      }

      Finish();
    }
  }
}
