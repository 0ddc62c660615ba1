/*
 * Snapshots every PlayMakerFSM component on a GameObject into FSMSaveData entries keyed by FSM
 * name, along with the object's name, which LevelSaveData uses as its key. The second constructor
 * also takes a table of state names keyed by FSM name, which overrides each FSM's recorded active
 * state.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class ObjectSaveData
{
    private string		_name;
    private Hashtable	_fsms			= new Hashtable();
    
    public ObjectSaveData(GameObject go)
    {
        _name = go.name;
        
        PlayMakerFSM[] fsms = go.GetComponents<PlayMakerFSM>();
        
        if(fsms == null)	{ return; }
        
        if (fsms.Length > 0)
        {
            foreach (PlayMakerFSM fsm in fsms)
            {
                // Two FSMs with the same name would collide in the table, so only the first is
                // kept and any later one just logs a warning.
                string key = fsm.FsmName;
                if (!_fsms.ContainsKey(key))
                {
                    _fsms.Add(key, new FSMSaveData(fsm));
                }
                else
                {
                    Debug.LogWarning("'" + key + "' FSM name duplication while saving GameObject '" + go.name + "'. Rename one of FSMs.");
                }
            }
        }
    }
    
    public ObjectSaveData(GameObject go, Hashtable activeStateNames)
    {
        _name = go.name;
        
        PlayMakerFSM[] fsms = go.GetComponents<PlayMakerFSM>();
        
        if(fsms == null)	{ return; }
        
        if (fsms.Length > 0)
        {
            foreach (PlayMakerFSM fsm in fsms)
            {
                string key = fsm.FsmName;
                if (!_fsms.ContainsKey(key))
                {
                    // A missing key yields null from the Hashtable, so that FSM keeps its own
                    // current state name; a non-string value throws InvalidCastException.
                    _fsms.Add(key, new FSMSaveData(fsm, (string)activeStateNames[key]));
                }
                else
                {
                    Debug.LogWarning("'" + key + "' FSM name duplication while saving GameObject '" + go.name + "'. Rename one of FSMs.");
                }
            }
        }
    }
    
    public string Name 
    {
        get { return _name; }
    }
    
    public Hashtable FSMs
    {
        get { return _fsms; }
    }
}
