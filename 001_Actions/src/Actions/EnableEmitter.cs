/*
 * Sets the emit flag of ParticleEmitter components when the state is entered, on one target or on
 * it and its active descendants, then finishes immediately. OnEnter picks the owner or a given
 * object, DoEnableEmitter writes _enable and remembers the target, and OnExit, when _resetOnExit
 * is set, writes the opposite value to the same object.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace Actions
{
  [ActionCategory(ActionCategory.Material)]
  [Tooltip("Set bool emit value.")]
  public class EnableEmitter : FsmStateAction
  {
    [RequiredField]  
    public FsmOwnerDefault _gameObject;
    [Tooltip("Check to enable, uncheck to disable emitter.")]
    [RequiredField]
    public FsmBool _enable;

    [Tooltip("Recursively call for all children.")]
    public FsmBool _recursive;
      
    [Tooltip("Reset when exiting this state.")]
    public bool _resetOnExit;
      
    private GameObject _storedGameObject;

    public override void Reset()
    {
      _gameObject = null;
      _enable = true;
      _recursive = true;
      _resetOnExit = false;
    }

    public override void OnEnter()
    {
      // Cleared before each entry so OnExit only acts on a target reached this time.
      _storedGameObject = null;
      if (_gameObject.OwnerOption == OwnerDefaultOption.UseOwner)
      {
        DoEnableEmitter(Owner);
      }
      else
      {
        DoEnableEmitter(_gameObject.GameObject.Value);  
      }
      Finish();
    }

    public override void OnExit()
    {
      if (_storedGameObject == null)
        return;
      
      if (_resetOnExit)
      {
        if (_recursive.Value)
          {
            ParticleEmitter[] emitters = _storedGameObject.GetComponentsInChildren<ParticleEmitter>();  
            foreach (var item in emitters)
            {
              // Writes !_enable rather than the flag each emitter had before entry; for example,
              // entering with _enable true leaves every emitter with emit set to false after exit.
              item.emit = !_enable.Value;
            }
          } 
          else
          {
            ParticleEmitter emitter = _storedGameObject.GetComponent<ParticleEmitter>();
            if (emitter != null)
              emitter.emit = !_enable.Value;
          }
      }
    }
      
    /// <summary>
    /// Changes only ParticleEmitter.emit; a null target leaves _storedGameObject null.
    /// </summary>
    private void DoEnableEmitter(GameObject go)
    {
      if (go == null) return;
      
      if (_recursive.Value)
      {
        // GetComponentsInChildren includes the target's own emitter along with those of its
        // descendants.
        ParticleEmitter[] emitters = go.GetComponentsInChildren<ParticleEmitter>();
        foreach (var item in emitters)
        {
          item.emit = _enable.Value;
        }
      } 
      else
      {
        ParticleEmitter emitter = go.GetComponent<ParticleEmitter>();
        if (emitter != null)
          emitter.emit = _enable.Value;
      }
      _storedGameObject = go;
    }
  }
}
