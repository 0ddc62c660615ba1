/*
 * On each level load, re-runs the Awake method of this object's exSprite.
 */
using UnityEngine;

public class CommitSprite : MonoBehaviour 
{
  void OnLevelWasLoaded()
  {
    exSprite sprite = gameObject.GetComponent<exSprite>();
      
    sprite.Invoke("Awake", 0);        
  }
}
