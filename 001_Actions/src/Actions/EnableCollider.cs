/*
 * Switches Collider components on or off when the state is entered, either on one target alone or
 * on the target and its active descendants, then finishes at once. OnEnter resolves the target
 * from the owner option, DoEnableCollider applies _enable and records the target in
 * _storedGameObject, and OnExit uses that field to apply the opposite value when _resetOnExit is
 * set.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace Actions
{
  [ActionCategory(ActionCategory.Material)]
  [Tooltip("Enables/disables collider.\nCan be called recursively.")]
  public class EnableCollider : FsmStateAction
  {
    [RequiredField]
    public FsmOwnerDefault _gameObject;
    [Tooltip("Check to enable, uncheck to disable collider.")] 
    [RequiredField]
    public FsmBool _enable;   
    [Tooltip("Recursively call for all children.")]
    public FsmBool _recursive;

    [Tooltip("Reset the collider when exiting this state.")]
    public bool _resetOnExit;
      
    /// <summary>
    /// Target of the current entry; it stays null when that target was null, and OnExit then does
    /// nothing.
    /// </summary>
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
      // Cleared first so a null target now cannot make OnExit reset an object from an earlier
      // entry.
      _storedGameObject = null;
      if (_gameObject.OwnerOption == OwnerDefaultOption.UseOwner)
      {
        DoEnableCollider(Owner);
      }
      else
      {
        DoEnableCollider(_gameObject.GameObject.Value);  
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
            Collider[] colliders = _storedGameObject.GetComponentsInChildren<Collider>();  
            foreach (var item in colliders)
            {
                // Sets the inverse of _enable, not each collider's earlier state, and queries the
                // components again, so colliders added after entry are included.
                item.enabled = !_enable.Value;
            }
          } 
          else
          {
            Collider collider = _storedGameObject.GetComponent<Collider>();
            if (collider != null)
                collider.enabled = !_enable.Value;
          }
      }
    }

    private void DoEnableCollider(GameObject go)
    {
      if (go == null) return;
      
      if (_recursive.Value)
      {
          Collider[] colliders = go.GetComponentsInChildren<Collider>();
          foreach (var item in colliders)
          {
              item.enabled = _enable.Value;
          }
        } 
        else
        {
            Collider collider = go.GetComponent<Collider>();
            if (collider != null)
                collider.enabled = _enable.Value;
        }
      _storedGameObject = go;
    }
  }
}
