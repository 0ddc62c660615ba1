/*
 * Bundles the texture, hotspot and mode that UnityEngine.Cursor.SetCursor takes, so CursorManager
 * can return them as one value.
 */
using UnityEngine;

public class CursorData
{
    public CursorData(Texture2D cursorTexture, Vector2 cursorHotSpot, CursorMode cursorMode)
    {
        Texture = cursorTexture;
        HotSpot = cursorHotSpot;
        Mode = cursorMode;
    }

    public Texture2D Texture{get;set;}
    public Vector2 HotSpot{get;set;}
    public CursorMode Mode { get; set; }
}
