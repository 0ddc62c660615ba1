/*
 * HideObject and ShowObject look up a root-level object by name and set its exSprite colour to
 * transparent or to opaque white; a name that is not found is ignored.
 */
using UnityEngine;

public class DirectFadeGameObject : MonoBehaviour
{
    void Start()
    {
	
    }
	
    void Update()
    {
	
    }

    public void HideObject(string GameObjectName)
    {
        // The leading slash limits the search to root objects.
        var fadeGameObject = GameObject.Find("/" + GameObjectName);
        if (fadeGameObject != null)
        {
            // A new Color starts all zero, so hidden sprites are also black.
            var itemColor = new Color();
            itemColor.a = 0f;
            fadeGameObject.GetComponent<exSprite>().color = itemColor;
        }
    }

    public void ShowObject(string GameObjectName)
    {
        GameObject fadeGameObject = GameObject.Find("/" + GameObjectName);
        if (fadeGameObject != null)
        {
            var itemColor = new Color();
            itemColor.b = 1f;
            itemColor.g = 1f;
            itemColor.r = 1f;
            itemColor.a = 1f;
            fadeGameObject.GetComponent<exSprite>().color = itemColor;
        }
    }
}
