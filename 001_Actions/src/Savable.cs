/*
 * Ties a GameObject's PlayMaker FSM state to the save system. Awake restores the stored FSM data
 * and subscribes to onSaving, and each save stores the FSMs together with the state names in
 * ActiveStateNames.
 */
using UnityEngine;
using System.Collections;
using HutongGames.PlayMaker;

[AddComponentMenu("GameLogic/Savable")]
public class Savable : MonoBehaviour
{
    private	Hashtable	_activeStateNames		= new Hashtable();
    
    public Hashtable ActiveStateNames
    {
        get { return _activeStateNames; }
    }
    
    private void Awake()
    {
        //===========restore=========
        Services.SaveLoad.RestoreObjectFSMData(gameObject);
		Services.SaveLoad.onSaving += OnSaving;
        
        //=========init SM=========
        if(gameObject.activeSelf)
        {
            gameObject.SetActive(false);
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(true);
            gameObject.SetActive(false);
        }
    }
	
	private void OnSaving(GameObject sender, System.EventArgs e)
	{
		Services.SaveLoad.StoreObjectFSMData(gameObject, _activeStateNames);
		// Non-empty event arguments make this a one-time save, because the handler unsubscribes
		// after storing.
		if(e != System.EventArgs.Empty)
		{
			Services.SaveLoad.onSaving -=OnSaving;
		}
	}
	
	private void OnDestroy()
	{
		Services.SaveLoad.onSaving -=OnSaving;
	}
    
    public void Save()
    {
        // Unsubscribes first so later onSaving events skip this object, then stores the data and
        // reads it straight back onto the object.
        Services.SaveLoad.onSaving -= OnSaving;
        //==========store=============
        Services.SaveLoad.StoreObjectFSMData(gameObject, _activeStateNames);
        Services.SaveLoad.RestoreObjectFSMData(gameObject);
    }
}
