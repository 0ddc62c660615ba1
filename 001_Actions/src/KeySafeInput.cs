/*
 * A click sends this button's key to the first KeySafe found in the scene.
 */
using UnityEngine;

public class KeySafeInput : MonoBehaviour 
{
    public string key;
	
    void OnMouseDown()
    {
        KeySafe  safe = (KeySafe)GameObject.FindObjectOfType(typeof(KeySafe));
        safe.KeyInput(key);
    }
}
