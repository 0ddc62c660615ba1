/*
 * A base component for objects that keep custom data in the current profile's Hash under a
 * per-object key. Awake builds the key, subscribes to onSaving and passes any stored table to
 * OnAwake, and Start passes the same lookup to OnStart. Each save hands subclasses a new table
 * through OnSaving, already registered under the key.
 */
using System;
using UnityEngine;
using System.Collections;

public class Serializable : MonoBehaviour
{
	[HideInInspector]
	protected bool					_awaken;
	[HideInInspector]
	protected bool					_started;
	[SerializeField, HideInInspector]
	protected string				_serializationKey					= string.Empty;
	protected bool					_isCustomSerializationKey;
	
	[HideInInspector]
	private bool					_serializable						= true;
	protected static SaveLoad 		_saveLoad							= null;

	public bool awaken		{ get { return _awaken; } }
	public bool started		{ get { return _started; } }
	public string serializationKey
    {
        get { return _serializationKey; }
    }
	
	#region ===== PROTECTED SECTION =====
    
    private void OnSaving(GameObject sender, EventArgs e)
	{
		// Unity's overloaded comparison makes a destroyed component equal null, so a stale handler
		// unsubscribes instead of saving.
		if(this != null)
		{
			Hashtable data = new Hashtable();
			// The table is registered under the key before the subclass fills it.
			_saveLoad.AddObjectData(serializationKey, data);
			OnSaving(data);
		}
		else
		{
			_saveLoad.onSaving -=OnSaving;
		}
	}
    #region ----- Unity callbacks -----

    protected void Awake()
    {
		// A copy of an object that already woke brings the finished key along and keeps it.
		if(!_isCustomSerializationKey && !_serializationKey.EndsWith(":" + GetType()))
		{
			// Example: for an object named Door(Clone) of type Door in level Hall, an empty key
			// becomes Hall.Door(Clone):Door, and the Replace below turns it into Hall.Door:Door.
			_serializationKey	= _serializationKey + Application.loadedLevelName +"." + name + ":" + GetType();
		}

		_saveLoad			    = _saveLoad ?? Services.SaveLoad;
		_serializationKey = _serializationKey.Replace("(Clone)", string.Empty);

		if(_serializable)
		{
			_saveLoad.onSaving		+=OnSaving;
		}
		Hashtable data		= new Hashtable();
		// The lookup yields null when nothing is stored under the key, so overrides of OnAwake and
		// OnStart must handle a null table.
		data				= _saveLoad.CurrentProfile.Hash[serializationKey.Replace("(Clone)", string.Empty)] as Hashtable;
		OnAwake				(data);
		_awaken				= true;
		
	}
	
	protected void Start()
	{
		Hashtable data		= new Hashtable();
		data				= _saveLoad.CurrentProfile.Hash[serializationKey.Replace("(Clone)", string.Empty)] as Hashtable;
		OnStart				(data);
		_started			= true;
	}
    
    #endregion
    
    #region ----- Events -----
    
    protected virtual void OnSaving(Hashtable data) {}
	protected virtual void OnAwake(Hashtable data) {}
	protected virtual void OnStart(Hashtable data) {}
    #endregion
    #endregion
}
