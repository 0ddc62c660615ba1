/*
 * Runs a hidden-object scene. Start calls Init, which resets state and files each child HogObject
 * as dead (destroyed), used, consistent, dessert or plain, and then Randomize makes plain objects
 * findable up to _maxActive slots. Each find calls OnHogObjectSelected, which on reaching the goal
 * sets the static DONE flag and shows the dessert objects. Reanimate marks used objects dead and
 * runs Start again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class HogLocation : MonoBehaviour
{

	public static bool DONE = false;
	
	private bool _isON = false;
	
	private List<HogObject> _hogObjects = new List<HogObject>();
	private List<HogObject> _hogObjectsUsed = new List<HogObject>();
	private List<HogObject> _hogObjectsConsistent = new List<HogObject>();
	private List<HogObject> _hogObjectsDessert = new List<HogObject>();
	private int _maxActive = 12;
    /// <summary>
    /// Starts at -1 because Start calls OnHogObjectSelected once itself, bringing it to 0 before
    /// any find.
    /// </summary>
    private int _count = -1;

	
	public IEnumerator Reanimate()
	{		
		yield return new WaitForEndOfFrame();
		Services.HUD.TabList.RemoveHiddenLabels();
		foreach (HogObject go in _hogObjectsUsed) {
		 	// SetDead sets its flag before its first yield, so the Init run by Start below
		 	// destroys these objects.
		 	StartCoroutine(go.SetDead());
		}
		// Items found in this session are destroyed by now (SetSelected): they die too.
		foreach (List<HogObject> list in new[] { _hogObjects, _hogObjectsConsistent, _hogObjectsDessert }) {
			foreach (HogObject go in list) {
				if (go == null) StartCoroutine(go.SetDead());
			}
		}
		Start();
	}
	
	private void Init()
	{
		_hogObjects.Clear();
		_hogObjectsUsed.Clear();	
		_hogObjectsConsistent.Clear();
		_hogObjectsDessert.Clear();
		_isON = false;
		_count = -1;
		DONE = false;	
		
		HogObject[] hogObjects = GetComponentsInChildren<HogObject>();
		foreach ( HogObject go in hogObjects) {

            go.SetPassive();

			if(go.IsDisabledUntil){ //If this option is checked
            bool flagIsSet = Convert.ToBoolean(Services.SaveLoad.CurrentProfile.Hash[go.DisableBoolName.ToString()]);
            // An unset flag converts to false, leaving the object passive and in no list.
            if(!flagIsSet) continue; //if hash fail the check give a negative result skip the object detection
			}
            
            if (go.Dead)
            {
                Destroy(go.gameObject);
            }
            else if (go.Used){
                _hogObjectsUsed.Add(go);
            }
			else if (go.Consistent){
				_hogObjectsConsistent.Add(go);
			}
			else if (go.Dessert){
				_hogObjectsDessert.Add(go);
			}
			else {
				_hogObjects.Add(go);
			}			
		}
        
	}
	void Awake()
	{
		_isON = false;
		_count = -1;
		DONE = false;
	}
	void Start ()
	{		
		// инициализация и инвентаря
		Init();
		
		// рандомизация локации
		Randomize();
		
		foreach (HogObject go in _hogObjectsConsistent) {
			_isON = true;
			go.SetActive();
			go.RegDelegate(OnHogObjectSelected);	
			}
		foreach (HogObject go in _hogObjectsUsed){
			go.SetActive();
			go.SetSelected();
		}
		if(_hogObjectsDessert.Count>0) _isON=true;
		OnHogObjectSelected();
		if(_isON) Services.HUD.TabInventory.HideTools();
			
	}
	
	private void Randomize()
	{
		int maxActive = _maxActive;
		if( _hogObjectsUsed.Count + _hogObjectsConsistent.Count+ _hogObjects.Count < maxActive){
			maxActive = _hogObjectsUsed.Count + _hogObjects.Count + _hogObjectsConsistent.Count;
		}
		
		List<int> pickedIndices = new List<int>();
		// Used and consistent objects take the first slots: 2 used, 1 consistent and 20 plain
		// objects activate 9 plain ones to fill 12.
		for (int i = _hogObjectsUsed.Count + _hogObjectsConsistent.Count; i < maxActive; i++)
		{
			int index;
			bool reiterate = false;
			do
			{
				index = UnityEngine.Random.Range(0, _hogObjects.Count);
				if (!pickedIndices.Contains(index))
				{
					pickedIndices.Add(index);
	                reiterate = true;					
					_hogObjects[index].SetActive();
					_hogObjects[index].RegDelegate(OnHogObjectSelected);
					_isON = true;
				}
			}
			while (!reiterate);
		}
		pickedIndices.Clear();
	}
	
	private void OnHogObjectSelected()
	{
        _count++;
		int goal = _maxActive - _hogObjectsUsed.Count;
		// The goal is capped by the count of plain plus consistent objects. The example above
		// gives 10, which matches the 9 plain and 1 consistent objects made active. A scene with
		// none of these gives 0, so the call from Start completes it at once.
		goal = (goal > (_hogObjects.Count+_hogObjectsConsistent.Count) ? (_hogObjects.Count+_hogObjectsConsistent.Count) : goal);
        if(_count>=goal)
        {
			DONE = true;
			ShowDessert();
		}
	}
	
	private void ShowDessert()
	{
		if(_hogObjectsDessert.Count == 0){
			return;
		}
		Services.HUD.TabList.RemoveHiddenLabels();
		foreach (HogObject go in _hogObjectsDessert) {
			go.SetActive();
		}
	}
}
