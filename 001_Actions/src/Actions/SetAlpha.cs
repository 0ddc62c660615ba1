/*
 * Sets the alpha of one ex2D sprite, or of all sprites under the target, in a single step on
 * entry, leaving the other colour channels unchanged.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace Actions
{
  [ActionCategory(ActionCategory.GameObject)]
  [Tooltip("Sets alpha value of ex2D object")] 
  public class SetAlpha : FsmStateAction
  {
    [RequiredField]
    public FsmOwnerDefault _gameObject;
    public FsmFloat _alpha = 1f;
    public bool _recursive;
    public bool _stopTweenValueToProcess;

    public override void Reset()
    {
                
    }
    
    public override void OnEnter()
    {
      GameObject go = Fsm.GetOwnerDefaultTarget(_gameObject);
      if (go != null)
      {
        // Stops a running value tween, such as AlphaTween, on the same object; otherwise its next
        // update would overwrite this alpha.
        if (_stopTweenValueToProcess)
          iTween.Stop(go, "val");
        
        exSprite[] sprites;
        if (_recursive)
        {
          sprites = go.GetComponentsInChildren<exSprite>();                
        }
        else
        {
          sprites  = new exSprite[1];
          sprites[0] = go.GetComponent<exSprite>();
          if (sprites[0] == null)
          {
            Finish();
            return;
          }
        }
			
        foreach(var sprite in sprites)
        {
          // The colour is copied, changed and assigned back because it is a struct property, so
          // its alpha can't be set in place.
          Color color = sprite.color;
          color.a = _alpha.Value;
          sprite.color = color;
        }        
        
        Finish();
      }
      else
        Finish();
    }
  }
}
