/*
 * Stores an int in the current profile's Hash under the GlobalInt's name, the key GetGlobalInt
 * reads, then finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace Actions
{
  [ActionCategory((ActionCategory)27)]
  [Tooltip("Set global int variable.")]
  public class SetGlobalInt : FsmStateAction
  {
    public GlobalInt intVar;

    public FsmInt intValue;

    public override void Reset()
    {
        intValue = 0;
    }

    public override void OnEnter()
    {
        Services.SaveLoad.CurrentProfile.Hash[intVar.ToString()] = intValue.Value;
      Finish();
    }
  }
}
