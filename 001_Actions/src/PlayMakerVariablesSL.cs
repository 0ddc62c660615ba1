/*
 * Serializable wrappers that copy a Vector3 or Color into separate float fields. Value builds a
 * fresh struct on every read, so changing the result never alters the stored copy.
 */
using UnityEngine;
using System;

[Serializable]
public class Vector3SL
{
    private float x, y, z;
    
    public Vector3SL(Vector3 value)
    {
        x = value.x;
        y = value.y;
        z = value.z;
    }
    
    public Vector3 Value
    {
        get { return new Vector3(x, y, z); }
    }
}

[Serializable]
public class ColorSL
{
    private float r, g, b, a;

    public ColorSL(Color color)
    {
        r = color.r;
        g = color.g;
        b = color.b;
        a = color.a;
    }

    public Color Value
    {
        get { return new Color(r,g,b,a); }
    }
}
