/*
 * Fades the alpha of one ex2D sprite, or of every sprite under a target object, with an iTween
 * value tween. OnEnter collects the sprites and their current colours into Pack objects. It stops
 * any value tween already running on the target and starts a new one, whose update callback writes
 * the tweened alpha into each sprite. The action finishes from the tween's complete callback, or
 * at once when there is no target or no sprite.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using System.Collections.Generic;

namespace Actions
{
  [ActionCategory(ActionCategory.GameObject)]
  [Tooltip("Tweens alpha value of ex2D object")] 
  public class AlphaTween : FsmStateAction
  {
    [RequiredField]
    public FsmOwnerDefault _gameObject;
    /// <summary>
    /// Left as none (the Reset default), the tween runs for _time seconds; set, it runs at this
    /// speed instead.
    /// </summary>
    public FsmFloat _speed;
    public FsmFloat _from = 0f;
    public FsmFloat _to = 0f;
    public FsmFloat _time = 0f;
    public iTween.EaseType _tweenType = iTween.EaseType.linear;
    public bool _recursive;
    public bool _continueFromLastValue;

    public override void Reset()
    {
      _speed = new FsmFloat { UseVariable = true };
    }
    
    public override void OnEnter()
    {
        GameObject go = Fsm.GetOwnerDefaultTarget(_gameObject);
        if (go != null && go)
        {
            List<Pack> spritesPack = new List<Pack>();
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
                spritesPack.Add(new Pack {packSprite = sprite, packColor = sprite.color});
            
            // Stops the running value tween on this object so two tweens don't fight over the same
            // sprites' alpha.
            iTween.Stop(go, "val");

            // Takes the start from the first collected sprite's current alpha, so a fade
            // interrupted at 0.4 resumes from 0.4.
            if (_continueFromLastValue) 
              _from.Value = spritesPack[0].packColor.a;

            if (!_speed.IsNone)
            {
              iTween.ValueTo(go, iTween.Hash("from", _from.Value, "to", _to.Value, "speed", _speed.Value, "easetype", _tweenType,
                                      "onupdate", (System.Action<object>)((alpha) =>
                                                                          {
                                                                            foreach(var pack in spritesPack)
                                                                            {
                                                                              // Pack is a class, so the colour kept in it persists
                                                                              // between updates and only its alpha changes; the
                                                                              // other channels stay as captured at entry.
                                                                              pack.packColor.a = (float)alpha;
                                                                              pack.packSprite.color = pack.packColor;
                                                                            }
                                                                           }),
                                      "oncomplete", (System.Action<object>)((x) => Finish())));
            }
            else
            {
              iTween.ValueTo(go, iTween.Hash("from", _from.Value, "to", _to.Value, "time", _time.Value, "easetype", _tweenType,
                                      "onupdate", (System.Action<object>)((alpha) =>
              {
                foreach (var pack in spritesPack)
                {
                  pack.packColor.a = (float)alpha;
                  pack.packSprite.color = pack.packColor;
                }
              }),
                                      "oncomplete", (System.Action<object>)((x) => Finish())));
            }
        }
        else
            Finish();
    }
    
    class Pack
    {
      public exSprite packSprite;
      public Color packColor;
    }
  }
}
