/*
 * TaskInfo is a serializable record of a task's localized text and its state; it also holds a live
 * GameObject, which GetObjectData leaves out. TaskList keeps TaskInfo entries in _hash keyed by
 * task id, saves the table under "tasks_list" in OnSaving, and rebuilds text lines from it in
 * OnStart. AddTask and DeleteTask edit the table and lay lines out downward from _stratPos,
 * stepping by each line's character size plus _spasing. Clicking the object plays the "showTasks"
 * animation forward or backward to show or hide the list.
 */
using System.Collections;
using System.Xml.Serialization;

using UnityEngine;

/// <summary>
/// Task info.
/// </summary>
[System.Serializable]
public class TaskInfo : System.Runtime.Serialization.ISerializable 
{
    public string   taskValue;
    public bool     taskState;      // is task done
    public GameObject taskObject;

    public TaskInfo()
    {
    }

    /// <summary>
    /// Deserialization reads back the two fields written by GetObjectData, so taskObject stays null
    /// until AddTaskLine sets it.
    /// </summary>
    public TaskInfo(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
        taskValue     = info.GetString("taskValue");
        taskState     = info.GetBoolean("taskState");
    }

    public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) 
    {
        info.AddValue("taskValue", taskValue, taskValue.GetType());
        info.AddValue("taskState", taskState, taskState.GetType());
    }
}

/// <summary>
/// Dairy task list
/// </summary>
public class TaskList : Serializable  
{
	/// <summary>
	/// Assigned "showTasks" in OnStart.
	/// </summary>
	private string _animationName = string.Empty;		// set up animation name
	[SerializeField] private GameObject taskPrefab;
	[SerializeField] private Vector3 _stratPos = new Vector3(0,0,0);	// start position
	[SerializeField] private float _spasing = 1.0f;						// space between tasks
	private Vector3 currentPos;
	private int current;												// track current position

	private Hashtable _hash = new Hashtable();	// task list

	private float _speed;
	private bool _isShown;

	// store tasks
	protected override void OnSaving(Hashtable sdm)
	{
        sdm["tasks_list"] = _hash;
	}

	// load tasks on init
	protected override void OnStart(Hashtable sdm)
	{
		_animationName = "showTasks";
		// Keeps the clip's normal speed so OnMouseUp can negate it to play backward.
		_speed = animation[_animationName].speed;
		currentPos = _stratPos;

		if(sdm != null)
        {
            // The loaded table replaces the initial empty one.
            _hash = (Hashtable)sdm["tasks_list"];

			if(_hash != null && _hash.Count > 0)
        	{
				foreach(DictionaryEntry pair in _hash)
            	{
					// Lines are laid out in the Hashtable's enumeration order, which does not
					// follow the order tasks were added.
					AddTaskLine((string)pair.Key);	
				}
			}
		}
	}

	private void OnMouseUp()
	{
		// manage animation
		if(_isShown)
		{
			// Hiding plays the clip backward from its last frame.
			animation[_animationName].speed = -_speed;
			animation[_animationName].time = animation[_animationName].length;
			animation.Play(_animationName);
			_isShown = false;
		}
		else
		{
			animation[_animationName].speed = _speed;
			animation[_animationName].time = 0.0f;
			animation.Play(_animationName);
			_isShown = true;
		}
	}

    /// <summary>
    /// Adds the task to list 
    /// </summary>
    /// <param name="_id">string id for indicatiing task. </param>
    /// We save and revise achived tasks based on id
	public void AddTask(string _id)
	{
        string taskText = Services.Localizator.GetString("tasks", _id);

        // Adds a task only when the localization has text for the id and the id is new, so
        // repeated calls do nothing.
        if(!string.IsNullOrEmpty(taskText) && !_hash.ContainsKey(_id))
		{
            TaskInfo info = new TaskInfo();
            info.taskValue     = taskText;
            // A new task always starts with taskState set to true.
            info.taskState     = true;
            _hash[_id] = info;
            AddTaskLine(_id);    
		}
	}

    /// <summary>
    /// Deletes the task from task list.
    /// </summary>
    /// <param name="_id">Task id.</param>
	public void DeleteTask(string _id)
	{
		if(_hash.ContainsKey(_id))
		{
			GameObject go = (_hash[_id] as TaskInfo).taskObject;
			// The removed line's character size becomes the step for re-placing every remaining
			// line.
			float size = go.GetComponent<TextMesh>().characterSize;

			Destroy(go);
			_hash.Remove(_id);

			// Layout restarts at the top and all remaining lines are re-placed, which closes the
			// gap left by the removed one.
			currentPos = _stratPos;
			current = 0;

			// rearange position
            foreach(DictionaryEntry pair in _hash)
            {
				go = (_hash[pair.Key] as TaskInfo).taskObject;
				go.transform.localPosition = currentPos;
				currentPos = new Vector3(currentPos.x, currentPos.y - size - _spasing, currentPos.z);

				current ++;
			}
		}
	}

	private void AddTaskLine(string _id)
	{
		GameObject go = Instantiate(taskPrefab) as GameObject;
		go.transform.parent = this.transform;
		go.transform.localPosition = currentPos;

		TextMesh textMesh = go.GetComponent<TextMesh>();
        // The id must already be in _hash, since both callers add or load it first.
        textMesh.text = (_hash[_id] as TaskInfo).taskValue;
        (_hash[_id] as TaskInfo).taskObject = go; 

		currentPos = new Vector3(currentPos.x, currentPos.y - textMesh.characterSize - _spasing, currentPos.z);
		current ++;
	}
}
