using UnityEngine;
using HutongGames.PlayMaker;

namespace Actions
{
  /// <summary>
  /// Hides a ZoomZone and can wait until its object turns inactive.
  /// </summary>
  [ActionCategory(ActionCategory.ScriptControl)]
  [Tooltip("Hide Zoom Zone.")]
  public class HideZoomZone : FsmStateAction
  {
      [RequiredField]
      public FsmOwnerDefault zoomZone;

      public bool mustWait;
      
      private ZoomZone _zz;

      public override void Reset()
      {
      }

      public override void OnEnter()
      {
          GameObject owner = Fsm.GetOwnerDefaultTarget(zoomZone);

          _zz = owner.GetComponent<ZoomZone>();
          // Logs and finishes rather than leaving the FSM stuck on a missing component.
          if (_zz == null)
          {
              Debug.LogError("No ZoomZone component!");
              Finish();
              return;
          }

          _zz.HideZone();

          if (!mustWait)
            Finish();
      }

      public override void OnUpdate()
      {
          // Polls the object's active flag to detect when hiding has ended.
          if (!_zz.gameObject.active)
              Finish();
      }
  }
}
