/*
 * Sends isTrue or isFalse depending on the static HogLocation.DONE flag, once on entry or on every
 * update while everyFrame is set.
 */
using UnityEngine;
using HutongGames.PlayMaker;


namespace Actions
{
  [ActionCategory("HiddenObject")]
  [Tooltip("Sends events based on the value of HiddenObject.IsComplete property.")]
  public class HiddenCompleteTest : FsmStateAction
  {
    public FsmEvent isTrue;
    public FsmEvent isFalse;

    public bool everyFrame;

    public override void Reset()
    {
      isTrue = null;
      isFalse = null;
      everyFrame = false;
    }

    public override void OnEnter()
    {
      Test();

      if (!everyFrame)
      {
        Finish();
      }
    }

    public override void OnUpdate()
    {
      Test();
    }

    private void Test()
    {
        // Reads the flag fresh on each call, so with everyFrame a change is reported on the next
        // update.
        Fsm.Event(HogLocation.DONE ? isTrue : isFalse);
    }
  }
}
