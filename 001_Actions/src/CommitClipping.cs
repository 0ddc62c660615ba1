/*
 * On each level load, re-runs the Awake method of this object's exClipping.
 */
using UnityEngine;

public class CommitClipping : MonoBehaviour 
{
  void OnLevelWasLoaded()
  {
    exClipping clipping = gameObject.GetComponent<exClipping>();
      
    clipping.Invoke("Awake", 0);          
  }
}
