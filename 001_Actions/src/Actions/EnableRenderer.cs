/*
 * Enables or disables exSprite components, not Unity Renderer components, when the state is
 * entered, on one target or on it and its active descendants, and finishes at once.
 * DoEnableRenderer applies enable and stores the target; OnExit, when resetOnExit is set, applies
 * the opposite value to that stored target.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace Actions
{
  [ActionCategory(ActionCategory.Material)]
  [Tooltip("Enables/disables renderer.\nCan be called recursively.")]
  public class EnableRenderer : FsmStateAction
  {
    [RequiredField]
    public FsmOwnerDefault gameObject;
    [Tooltip("Check to enable, uncheck to disable renderer.")] 
    [RequiredField]
    public FsmBool enable;   
    [Tooltip("Recursively call for all children.")]
    public FsmBool recursive;

    [Tooltip("Reset the renderer when exiting this state.")]
    public bool resetOnExit;
      
    /// <summary>
    /// Null unless the latest entry reached a non-null target; OnExit returns early on null.
    /// </summary>
    private GameObject _storedGameObject;

    public override void Reset()
    {
      gameObject = null;
      enable = true;
      recursive = true;
      resetOnExit = false;
    }

    public override void OnEnter()
    {
      _storedGameObject = null;
      if (gameObject.OwnerOption == OwnerDefaultOption.UseOwner)
      {
        DoEnableRenderer(Owner);
      }
      else
      {
        DoEnableRenderer(gameObject.GameObject.Value);  
      }
      Finish();
    }

    public override void OnExit()
    {
      if (_storedGameObject == null)
        return;
      
      if (resetOnExit)
      {
        if (recursive.Value)
          {
            exSprite[] renderers = _storedGameObject.GetComponentsInChildren<exSprite>();  
            foreach (var item in renderers)
            {
              // Uses !enable, so a sprite enabled on entry is disabled on exit whatever its state
              // was before.
              item.enabled = !enable.Value;
            }
          } 
          else
          {
            exSprite renderer = _storedGameObject.GetComponent<exSprite>();
            if (renderer != null)
              renderer.enabled = !enable.Value;
          }
      }
    }
      
    private void DoEnableRenderer(GameObject go)
    {
      if (go == null) return;
      
      if (recursive.Value)
      {
          // Unity skips inactive descendants here, since no includeInactive flag is passed.
          exSprite[] renderers = go.GetComponentsInChildren<exSprite>();
          foreach (var item in renderers)
          {
              item.enabled = enable.Value;
          }
        } 
        else
        {
            exSprite renderer = go.GetComponent<exSprite>();
            if (renderer != null)
                renderer.enabled = enable.Value;
        }
      _storedGameObject = go;
    }
  }
}
