/*
 * A per-level save record that maps object names to ObjectSaveData snapshots.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class LevelSaveData
{
    private string		_name				= string.Empty;
    private Hashtable	_objects			= new Hashtable();
    
    public LevelSaveData(string name)
    {
        _name				= name;
    }
    
    public string Name
    {
        get { return _name; }
    }
    
    public void SetObjectData(ObjectSaveData osd)
    {
        // Indexer assignment replaces any earlier snapshot with the same name instead of throwing.
        _objects[osd.Name]	= osd;
    }
    
    public ObjectSaveData GetObjectData(string name)
    {
        // Returns null for a name that was never stored, so use ContainsObjectData when the
        // difference matters.
        return (ObjectSaveData) _objects[name];
    }
    
    public bool ContainsObjectData(string name)
    {
        return _objects.ContainsKey(name);
    }
}
