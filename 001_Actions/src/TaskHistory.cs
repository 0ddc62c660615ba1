/*
 * Shows the done and active tasks saved in the profile as a two-column page of up to 40 lines,
 * with done tasks first. Init copies the "DoneTasks" and "ActiveTasks" lists and builds the first
 * page. BuildPage places TaskDone and TaskActive prefabs under this object and reveals the arrows
 * after a delay. _count is the offset into the combined sequence of done tasks followed by active
 * ones. The arrow handlers move _count, destroy the old lines through RemoveAllTasks, and rebuild;
 * _tasks holds every line until then.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This class manage entire flow of Ongoing tasks and done tasks
/// </summary>
public class TaskHistory : MonoBehaviour 
{
	public GameObject LeftArrow;
	public GameObject RightArrow;
	public GameObject TaskActive;
	public GameObject TaskDone;

	private int _count = 0;
	private List<string> _ActiveTasks = new List<string>();
	private List<string> _DoneTasks = new List<string>();
	private List<GameObject> _tasks = new List<GameObject>();
	/// <summary>
	/// Lines per column, so a page holds twice this many.
	/// </summary>
	private int _maxLines = 20;
	
	// Use this for initialization
	private void Init () 
	{
        List<string> savedActive = Services.SaveLoad.CurrentProfile.Hash["ActiveTasks"] as List<string>;
        List<string> savedDone = Services.SaveLoad.CurrentProfile.Hash["DoneTasks"] as List<string>;

        if(savedActive != null)
        {
            foreach(string task in savedActive)
            {
                _ActiveTasks.Add(task);
            }
        }    

        if(savedDone != null)
        {
            foreach(string task in savedDone)
            {
                _DoneTasks.Add(task);
            }           
        }
		
		_count = 0;
		LeftArrow.SetActive(false);
		RightArrow.SetActive(false);
		
		// The first page shows its arrows without delay.
		StartCoroutine(BuildPage(0f));
	}

	private void OnLeftArrowPress()
	{
		// Steps back one full page of 40 lines, clamped at 0.
		_count -= _maxLines * 2;
		if(_count < 0)
			_count = 0;
		RemoveAllTasks();
		StartCoroutine(BuildPage(0.25f));
	}
	
	private void OnRightArrowPress()
	{
		// Advances by the number of lines actually shown, which is 40 on any page that offered a
		// right arrow.
		_count += _tasks.Count;
		RemoveAllTasks();
		StartCoroutine(BuildPage(0.25f));
	}

	private void Clear()
	{
		RemoveAllTasks();
		_ActiveTasks.Clear();
		_DoneTasks.Clear();
	}

	private IEnumerator BuildPage(float delay)
	{
		int max = _maxLines * 2;
		int _doneFrom = 0;
		int _doneTo = 0;
		int _actFrom = 0;
		int _actTo = 0;
		
		// _doneFrom is clamped to the done count, so once _count passes all done tasks the done
		// range is empty.
		_doneFrom = _count;
		if(_doneFrom > _DoneTasks.Count)
		{
			_doneFrom = _DoneTasks.Count;
			_doneTo = _DoneTasks.Count;
		}
		else
		{
			_doneTo = _DoneTasks.Count;
		}
		
		// At most one page of done tasks is placed.
		if(_doneTo - _doneFrom > max)
		{
			_doneTo = _doneFrom + max;
		}
		    
		_actFrom = 0;
		if(_doneTo == _doneFrom)
		{
			// Once no done tasks remain, active tasks start at the remainder: with 50 done and
			// _count 80, _actFrom is 30.
			_actFrom = _count - _DoneTasks.Count;
		}
		
		_actTo = max - (_doneTo - _doneFrom) + _actFrom;
		_actTo = _actTo > _ActiveTasks.Count ? _ActiveTasks.Count : _actTo;
		
		int line = 0;
		bool onSecondPage = false;
		for(int i = _doneFrom; i < _doneTo; i ++)
		{
			GameObject go = Instantiate(TaskDone) as GameObject;
			go.transform.parent = transform;
			go.transform.localPosition = new Vector3(onSecondPage ? 10 : -325, 200 - 23 * (onSecondPage ? line - _maxLines : line), -5);
			
			TextMesh tMesh = go.transform.FindChild("MenuTitle").GetComponent<TextMesh>();
			tMesh.text = _DoneTasks[i];
			_tasks.Add(go);
			line ++;
			onSecondPage = line >= _maxLines;
		}

		for(int i = _actFrom; i < _actTo; i ++)
		{
			GameObject go = Instantiate(TaskActive) as GameObject;
			go.transform.parent = transform;
			go.transform.localPosition = new Vector3(onSecondPage ? 10 : -325, 200 - 23 * (onSecondPage ? line - _maxLines : line), -5);
			
			TextMesh tMesh = go.transform.FindChild("MenuTitle").GetComponent<TextMesh>();
			tMesh.text = _ActiveTasks[i];
			_tasks.Add(go);
			line ++;
			onSecondPage = line >= _maxLines;
		}

        // The arrows appear only after the delay, so a page turn cannot be triggered again while
        // one is still in progress; each shows again only if its side has tasks left.
        LeftArrow.SetActive(false);
        RightArrow.SetActive(false);
        yield return new WaitForSeconds(delay);

		int total = _DoneTasks.Count + _ActiveTasks.Count;
		if(_count > 0)
		{
			LeftArrow.SetActive(true);
		}
		
		// The right arrow appears only when tasks remain beyond the ones on this page.
		if(total > _count + _tasks.Count)
		{
			RightArrow.SetActive(true);
		}
	}
	
	private void RemoveAllTasks()
	{
		foreach(GameObject t in _tasks) 
		{
			Destroy(t);
		}
		_tasks.Clear();
	}
}
