// Stand-in for the ex2D sprite plug-in (exPlane, exSprite, exSpriteFont, exClipping, exAtlas; the plug-in cannot be had): plain sprite state, no mesh.
using System;
using UnityEngine;

// An atlas: its texture and the elements' texture coordinates (0..1).
public class exAtlas : UnityEngine.Object
{
    [Serializable]
    public class Element
    {
        public string name = "";
        public Rect coords;
    }

    public Texture2D texture;
    public Element[] elements = new Element[0];
}

public class exPlane : MonoBehaviour
{
    public float width;
    public float height;

    // ex2D rebuilds its mesh here; the stand-in has none to build.
    protected virtual void Awake()
    {
    }

    // As ex2D: turning the sprite on or off turns its renderer on or off.
    protected virtual void OnEnable()
    {
        if (renderer != null)
        {
            renderer.enabled = true;
        }
    }

    protected virtual void OnDisable()
    {
        if (renderer != null)
        {
            renderer.enabled = false;
        }
    }

    public void Commit()
    {
    }
}

public class exSpriteBase : exPlane
{
    public Vector2 scale = Vector2.one;
}

public class exSprite : exSpriteBase
{
    public exAtlas atlas;
    public int index;
    public Color color = Color.white;

    public exAtlas.Element GetCurrentElement()
    {
        if (atlas == null || index < 0 || index >= atlas.elements.Length)
        {
            return null;
        }
        return atlas.elements[index];
    }
}

public class exSpriteFont : exSpriteBase
{
    public string text = "";
    public Color topColor = Color.white;
    public Color botColor = Color.white;
    public bool useOutline;
    public Color outlineColor = Color.black;
    public float outlineWidth = 1f;
}

public class exClipping : exPlane
{
}
