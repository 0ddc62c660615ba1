/*
 * Stores a bool in the current profile's Hash under the GlobalBool's name, the key GlobalBoolTest
 * reads, then finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace Actions
{
  [ActionCategory((ActionCategory)27)]
  [Tooltip("Set global bool variable.")]
  public class SetGlobalBool : FsmStateAction
  {
    public GlobalBool boolVar;

    public FsmBool value;

    public override void Reset()
    {
      value = false;
    }

    public override void OnEnter()
    {
        Services.SaveLoad.CurrentProfile.Hash[boolVar.ToString()] = value.Value;
      Finish();
    }
  }
}
