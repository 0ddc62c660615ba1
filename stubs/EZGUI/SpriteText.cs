// Stand-in for EZ GUI's SpriteText (the plug-in cannot be had): a text label holding its text and colour.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;

    public string Text
    {
        get { return text; }
        set { text = value; }
    }

    public void SetColor(Color c)
    {
        color = c;
    }
}
