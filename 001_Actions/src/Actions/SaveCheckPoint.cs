/*
 * Sends a "Save" message to the components on the FSM's own GameObject and finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace Actions
{
  [ActionCategory("GameLogic")]
  [Tooltip("Save Current Fsm state for those fsm's that are problematics")]
  public class SaveCheckPoint : FsmStateAction
  {
      public override void Reset()
      {

      }

      public override void OnEnter()
      {
          // A new FsmOwnerDefault defaults to using the owner, so the target is the FSM's
          // GameObject.
          FsmOwnerDefault ownerDefault = new FsmOwnerDefault();
          GameObject owner = Fsm.GetOwnerDefaultTarget(ownerDefault);
          owner.SendMessage("Save");

          Finish();
      }
  }

}
