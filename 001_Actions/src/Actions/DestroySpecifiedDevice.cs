/*
 * Destroys root-level objects named DeviceName, one per frame, until none is left, or stops after
 * the first one when OnlyFirstFinded is set.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace Actions
{
[ActionCategory(ActionCategory.GameObject)]
[Tooltip("Hide all quest devices")]
public class DestroySpecifiedDevice : FsmStateAction
{
  public string DeviceName = "quest_device";
  public bool OnlyFirstFinded = false;
  public FsmEvent OnFinish = null;

  public override void Reset()
  {
  }

  public override void OnEnter()
  {
  }
  
  public override void OnUpdate()
  {
    // The leading slash limits the search to root objects; Destroy takes effect at frame end, so
    // the next frame finds the next match.
    var go = GameObject.Find("/" + DeviceName);
    if (go != null)
    {
      GameObject.Destroy(go);
      if (OnlyFirstFinded)
        OnDone();
    }
    else
    {
      OnDone();
    }
  }

  private void OnDone()
  {
    if (OnFinish != null)
    {
      Fsm.Event(OnFinish);
    }
    Finish();
  }
}
}
