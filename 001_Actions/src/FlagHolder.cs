/*
 * Serializable subclass that keeps a string-keyed object map. OnSaving stores the map under
 * "dataMap" in the save table. OnAwake restores it from that table when one is given, then prints
 * each entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlagHolder : Serializable
{
	[SerializeField]
	private Dictionary<string, System.Object> _dataMap = new Dictionary<string, System.Object>();
	
	public Dictionary<string, System.Object> dataMap
	{
		get 
		{ 
			return _dataMap; 
		}
	}

	protected override void OnSaving(Hashtable sdm)
	{        
		sdm["dataMap"] = _dataMap;
	}
	
	protected override void OnAwake(Hashtable sdm)
	{
		if (sdm != null)
			_dataMap = (Dictionary<string, System.Object>)sdm["dataMap"];

		foreach (KeyValuePair<string, object> pair in _dataMap)
			print("dataMap - " + pair);
	}
}
