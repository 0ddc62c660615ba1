/*
 * Asks the target's ZoomZone to hide and, when mustWait is set, stays active until that zone's
 * GameObject is inactive, checking on every update; otherwise it finishes at once.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace Actions
{
  [ActionCategory(ActionCategory.ScriptControl)]
  [Tooltip("Hide Zoom Zone.")]
  public class HideZoomZone : FsmStateAction
  {
      [RequiredField]
      public FsmOwnerDefault zoomZone;

      public bool mustWait;
      
      private ZoomZone _zone;

      public override void Reset()
      {
      }

      public override void OnEnter()
      {
          GameObject owner = Fsm.GetOwnerDefaultTarget(zoomZone);

          _zone = owner.GetComponent<ZoomZone>();
          // Without a ZoomZone the error is logged and the action finishes, so OnUpdate does not
          // run with a null _zone.
          if (_zone == null)
          {
              Debug.LogError("No ZoomZone component!");
              Finish();
              return;
          }

          _zone.HideZone();

          if (!mustWait)
            Finish();
      }

      public override void OnUpdate()
      {
          if (!_zone.gameObject.active)
              Finish();
      }
  }
}
