/*
 * Captures a PlayMaker FSM's variables and active state name into plain Hashtables so the snapshot
 * can be serialized. The constructor reads every bool, int, float, string, Vector3 and Color
 * variable, keyed by variable name, and wraps vectors and colors in Vector3SL and ColorSL. The
 * second constructor can then replace the recorded state name. The properties return the live
 * tables, so code restoring an FSM looks values up by the same variable names.
 */
using UnityEngine;
using System.Collections;
using System;
using HutongGames.PlayMaker;

[Serializable]
public class FSMSaveData
{
    private string			_activeStateName			= string.Empty;
    private Hashtable		_boolVariables				= new Hashtable();
    private Hashtable		_intVariables				= new Hashtable();
    private Hashtable		_floatVariables				= new Hashtable();
    private Hashtable		_stringVariables			= new Hashtable();
    private Hashtable		_v3Variables				= new Hashtable();
    private Hashtable		_colorVariables				= new Hashtable();
    
    public FSMSaveData(PlayMakerFSM fsm)
    {
        // Hashtable.Add throws ArgumentException if two variables of one kind share a name, which
        // aborts the whole snapshot.
        foreach (FsmBool boolVariable in fsm.FsmVariables.BoolVariables)
        {
            _boolVariables.Add(boolVariable.Name, boolVariable.Value);
        }
        
        foreach (FsmInt intVariable in fsm.FsmVariables.IntVariables)
        {
            _intVariables.Add(intVariable.Name, intVariable.Value);
        }
        
        foreach (FsmFloat floatVariable in fsm.FsmVariables.FloatVariables)
        {
            _floatVariables.Add(floatVariable.Name, floatVariable.Value);
        }
        
        foreach (FsmString stringVariable in fsm.FsmVariables.StringVariables)
        {
            _stringVariables.Add(stringVariable.Name, stringVariable.Value);
        }
        
        foreach (FsmVector3 vector3Variable in fsm.FsmVariables.Vector3Variables)
        {
            // The value is stored as a Vector3SL rather than a Vector3, so the table holds only
            // the wrapper's float fields.
            _v3Variables.Add(vector3Variable.Name, new Vector3SL(vector3Variable.Value));
        }

        foreach(FsmColor fsmColor in fsm.FsmVariables.ColorVariables)
        {
            _colorVariables.Add(fsmColor.Name, new ColorSL(fsmColor.Value));
        }
        
        _activeStateName = fsm.ActiveStateName;
    }
    
    public FSMSaveData(PlayMakerFSM fsm, string activeStateName) : this(fsm)
    {
        // The base constructor has already recorded fsm.ActiveStateName, and a null or empty
        // override leaves that value in place.
        if(!string.IsNullOrEmpty(activeStateName))
        {
            _activeStateName = activeStateName;
        }
    }
    
    public string ActiveStateName
    {
        get { return _activeStateName; }
    }
    
    public Hashtable BoolVariables
    {
        get { return _boolVariables; }
    }
    
    public Hashtable IntVariables
    {
        get { return _intVariables; }
    }
    
    public Hashtable FloatVariables
    {
        get { return _floatVariables; }
    }
    
    public Hashtable StringVariables
    {
        get { return _stringVariables; }
    }
    
    public Hashtable Vector3Variables
    {
        get { return _v3Variables; }
    }

    public Hashtable ColorVariables
    {
        get { return _colorVariables; }
    }
}
