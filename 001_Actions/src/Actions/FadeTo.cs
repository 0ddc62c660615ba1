/*
 * Fades a target's alpha over time by running a fade routine through a CoroutineHelper component
 * added to the target, and finishes only when the helper reports completion. OnEnter picks the
 * sprite or font routine from _FadeType; OnFinished unsubscribes and calls Finish.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace Actions
{
  [ActionCategory(ActionCategory.ScriptControl)]
  [Tooltip(@"Change sprite alpha color to selected value over time.")]
  public class FadeTo : FsmStateAction
  {
    [RequiredField]
    public FadeTypes _FadeType;
    [RequiredField]
    public FsmOwnerDefault _gameObject;
    public FsmFloat _from;
    [RequiredField]
    public FsmFloat _to;    
    [RequiredField]
    public FsmFloat _time;
    [RequiredField]
    public bool _enableSprite;
      
    public bool _recursively;
    
    /// <summary>
    /// Helper added in the latest OnEnter; OnFinished uses it to unsubscribe.
    /// </summary>
    private CoroutineHelper _helper;

    public override void Reset()
    {
        _FadeType = FadeTypes.ex2d_Sprite;
        _from = 1f;
        _to = 0f;
        
        _time = 0.5f;
        _enableSprite = true;
        _recursively = true;
    }

    public override void OnEnter()
    {
      var go = Fsm.GetOwnerDefaultTarget(_gameObject);

      // A missing or inactive target finishes immediately, since Unity cannot run a coroutine on
      // an inactive object.
      if (go != null && go.activeSelf)
      {
        _helper = go.AddComponent<CoroutineHelper>();
        _helper.onFinished += OnFinished;

        switch (_FadeType)
        {
            case FadeTypes.ex2d_Sprite:
                // Arguments go in the order target alpha, duration, start alpha, then the enable
                // and recursion flags.
                _helper.StartCoroutine(_helper.WaitForEnd(go.FadeTo(_to.Value, _time.Value, _from.Value, _enableSprite, _recursively)));
                break;
            case FadeTypes.ex2d_Font:
                _helper.StartCoroutine(_helper.WaitForEnd(go.FadeEx2Text(_to.Value, _time.Value, _from.Value, _enableSprite, _recursively)));
                break;
        }
        
      }
      else
      {
        Finish();
      }
    }

    private void OnFinished(GameObject sender, System.EventArgs e)
    {
        _helper.onFinished -= OnFinished;
        Finish();
    }
  }
}
