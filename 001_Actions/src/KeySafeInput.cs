using UnityEngine;

public class KeySafeInput : MonoBehaviour 
{
    public string key;
	
    /// <summary>
    /// Sends this button's key to the first KeySafe found in the scene.
    /// </summary>
    void OnMouseDown()
    {
        KeySafe  ks = (KeySafe)GameObject.FindObjectOfType(typeof(KeySafe));
        ks.KeyInput(key);
    }
}
