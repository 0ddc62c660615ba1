/*
 * Loads one XML string table from Resources and answers lookups by unit and line id. The
 * constructor parses it into a map of units, each one a map from line id to text. Strings placed
 * directly under the root go into a unit named "global". Every lookup here returns an empty string
 * and logs a warning on a miss, while GetString(int) goes to LocalizatorManager instead of this
 * map.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

public class Localizator 
{
	private Dictionary<string, Dictionary<string, string>> _unitMap;
	
	private string _localizationFilename = "rus";
	
	private XmlDocument _xml = new System.Xml.XmlDocument();	
	
	private string _rootNodeName = "game";
	private string _globalUnitMapName = "global";
	
	private string _blankString = string.Empty;
	
	public Localizator()
	{		
		// Cache localizer data
		
		TextAsset txa = (TextAsset)Resources.Load("Localization/" + _localizationFilename);
		
		if(txa != null)
		{
			// With XmlResolver set to null, the parser does not resolve external references while
			// loading.
			_xml.XmlResolver = null;
			_xml.LoadXml(txa.text);
		}
		else
		{
			Debug.LogWarning("No localization file!");
		}
		
		ExtractNodes();
	}
	
	private void ExtractNodes()
	{
		_unitMap = new Dictionary<string, Dictionary<string, string>>();
		// The global unit is added first, so a unit whose id is "global" makes the Add below
		// throw.
		_unitMap.Add(_globalUnitMapName, new Dictionary<string, string>());
		
		XmlNode node = _xml.SelectSingleNode(_rootNodeName);
		
		XmlNodeList nodeList = node.ChildNodes;
		
		foreach(XmlNode xn in nodeList)
		{
			if(xn.Name == "unit")
			{
				string unitName = xn.Attributes["id"].Value;
				
				_unitMap.Add(unitName, new Dictionary<string, string>());
				
				XmlNodeList stringList = xn.SelectNodes("string");
				foreach(XmlNode stringNode in stringList)
				{
					string stringID = stringNode.Attributes["id"].Value;
					try
					{
						// The text is the first child node's value. A duplicate id or an element
						// with no content is caught and logged, and parsing continues.
						_unitMap[unitName].Add(stringID, stringNode.ChildNodes[0].Value);
					}
					catch(Exception e)
					{
						Debug.LogWarning("Unit - " + unitName + ". ID - " + stringID + ". " + e.Message);
					}
				}
			}
			else if(xn.Name == "string")
			{
				// Root-level strings are added without a try, so a duplicate id here stops parsing
				// with an exception.
				_unitMap[_globalUnitMapName].Add(xn.Attributes["id"].Value, xn.ChildNodes[0].Value);
			}
		}
	}
	
	public string GetString(string line)
	{
		string str = _blankString;
		
		if(_unitMap[_globalUnitMapName].ContainsKey(line))
		{
			str = _unitMap[_globalUnitMapName][line];
		}
		else
		{
			Debug.LogWarning("Requested string '" + line + "' is invalid.");
		}
		
		return str;
	}
	
	public string GetString(string unit, string line)
	{
		string str = _blankString;
		
		if(_unitMap.ContainsKey(unit) && _unitMap[unit].ContainsKey(line))
		{
			str = _unitMap[unit][line];
		}
		else
		{
			Debug.LogWarning("Requested string '" + line + "' in unit '" + unit + "' is invalid.");
		}
		
		return str;
	}

    public string GetString(int id)
    {
        return Core.Localizator.LocalizatorManager.Instance.GetString(id);
    }
	
	public string GetString(StringID stringID)
	{
		string str = _blankString;
		
		if(_unitMap.ContainsKey(stringID.unit) && _unitMap[stringID.unit].ContainsKey(stringID.line))
		{
			str = _unitMap[stringID.unit][stringID.line];
		}
		else
		{
			Debug.LogWarning("Requested string '" + stringID.line + "' in unit '" + stringID.unit + "' is invalid.");
		}
		
		return str;
	}
	
	public string[] GetUnit(string unit)
	{
		if(_unitMap.ContainsKey(unit))
		{
			// Values are copied in the dictionary's own order, and an unknown unit returns null
			// rather than an empty array.
			string[] unitString = new string[_unitMap[unit].Count];
			_unitMap[unit].Values.CopyTo(unitString, 0);
			return unitString;
		}

		Debug.LogWarning("Requested unit '" + unit + "' is invalid.");		
		return null;
	}
	
	public bool ContainsString(StringID stringID)
	{
		return _unitMap.ContainsKey(stringID.unit) && _unitMap[stringID.unit].ContainsKey(stringID.line);
	}
	
	public bool ContainsString(string unit, string line)
	{
		return _unitMap.ContainsKey(unit) && _unitMap[unit].ContainsKey(line);
	}
	
	public bool ContainsString(string line)
	{
		return _unitMap[_globalUnitMapName].ContainsKey(line);
	}
}

[Serializable]
public class StringID 
{
	public string unit;
	public string line;
	
	public StringID()
	{
		this.unit = string.Empty;
		this.line = string.Empty;
	}
	
	public StringID(string unit, string line) 
	{
		this.unit = unit;
		this.line = line;
	}
	
	public bool empty 
	{
		// True only when both parts are null or empty; setting either part makes it non-empty.
		get	{ return (string.IsNullOrEmpty(unit) && string.IsNullOrEmpty(line)); }
	}
}
