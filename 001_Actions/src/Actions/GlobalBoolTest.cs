/*
 * Reads a bool from the current profile's Hash under the GlobalBool's name and sends isTrue or
 * isFalse accordingly, once on entry and, with everyFrame, again on every update; without
 * everyFrame it finishes after the first event.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace Actions
{
  [ActionCategory((ActionCategory)27)]
  [Tooltip("Sends Events based on the value of a Boolean Variable.")]
  public class GlobalBoolTest : FsmStateAction
  {
    [RequiredField]
    [Tooltip("The Bool variable to test.")]
    public GlobalBool boolVariable;

    [Tooltip("Event to send if the Bool variable is True.")]
    public FsmEvent isTrue;

    [Tooltip("Event to send if the Bool variable is False.")]
    public FsmEvent isFalse;

    [Tooltip("Repeat every frame while the state is active.")]
    public bool everyFrame;

    private bool _boolVar;

    public override void Reset()
    {
      isTrue = null;
      isFalse = null;
      everyFrame = false;
    }

    public override void OnEnter()
    {
        // Convert.ToBoolean turns a null stored value into false and parses strings such as
        // "True"; other strings throw.
        _boolVar = System.Convert.ToBoolean(Services.SaveLoad.CurrentProfile.Hash[boolVariable.ToString()]);

      Fsm.Event(_boolVar ? isTrue : isFalse);

      if (!everyFrame)
      {
        Finish();
      }
    }

    public override void OnUpdate()
    {
        _boolVar = System.Convert.ToBoolean(Services.SaveLoad.CurrentProfile.Hash[boolVariable.ToString()]);
      Fsm.Event(_boolVar ? isTrue : isFalse);
    }
  }
}
