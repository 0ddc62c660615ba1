/*
 * Small static helpers for transforms, string splitting and object paths.
 */
using System;
using UnityEngine;

public class Utils
{
	public static void SetZValue( Transform trans, float zValue ) 
	{
		Vector3 pos = trans.localPosition;
		pos.z = zValue;
		trans.localPosition = pos;
	}
    
	public static string[] SplitString ( string source, string splitter )
    {
		// Empty pieces are dropped.
		return source.Split( new string[]{splitter}, StringSplitOptions.RemoveEmptyEntries );        
    }
	
	public static string GetGameObjectPath(GameObject obj)
    {
        string path = "/" + obj.name;
        while (obj.transform.parent != null)
        {
            obj = obj.transform.parent.gameObject;
            // Prepends each ancestor's name: a child "Door" under root "Room" gives "/Room/Door".
            path = "/" + obj.name + path;
        }
        return path;
    }
}
