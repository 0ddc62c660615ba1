/*
 * These are static helpers: one replaces only the local z of a transform, and the other splits a
 * string on a whole separator.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

public class UtilsMK {

	public UtilsMK ()
	{
	}
	
	public static void SetZValue(Transform trans, float zValue)
	{
		Vector3 pos;
		pos=trans.localPosition;
		pos.z=zValue;
		trans.localPosition=pos;
	}
	
	
	public static string[] SplitString(string source, string splitter)
	{
		string[] split = {splitter};

		// Empty pieces are dropped, so "a,,b" split on "," gives {"a","b"}.
		return(source.Split(split, StringSplitOptions.RemoveEmptyEntries));
	}
}
