using UnityEngine;
using System;
using System.Xml.Serialization;

public class UtilsMK {

	public UtilsMK ()
	{
	}
	
	public static void SetZValue(Transform trans, float zValue)
	{
		Vector3 temPos;
		temPos=trans.localPosition;
		// Only the local z changes. x and y are kept.
		temPos.z=zValue;
		trans.localPosition=temPos;
	}
	
	
	public static string[] SplitString(string source, string splitter)
	{
		string[] split = {splitter};

		// Splits on the whole splitter string and drops empty pieces. "a,,b" with "," gives
		// {"a","b"}.
		return(source.Split(split, StringSplitOptions.RemoveEmptyEntries));
	}
}
