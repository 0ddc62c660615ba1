/*
 * Animates the task list. AddNEWTask drops in a banner for each new title, stacks banners 42 units
 * apart, and queues further titles until the current banner's one-second clipping reveal finishes.
 * ShowActiveTasks clears those banners, copies the profile's "ActiveTasks" list and builds the
 * list one entry at a time, with each MoveBy completion calling AddNextTask for the next entry.
 * HideList runs the reverse chain: RemoveTask sends "LeverOff" to the top entry, slides it onto
 * the one below, and repeats until _count reaches zero. It then destroys all entries and fires
 * "Activate" on this object's FSM. Titles longer than 30 characters are cut to 27 characters plus
 * "...".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class TaskLift : MonoBehaviour
{

	public GameObject TaskListPrefab;

	public GameObject NewTaskPrefab;

	private List <string> _activeTasks = new List <string>();

	private List <GameObject> _tasksGO = new List <GameObject>();

	/// <summary>
	/// Index of the last entry built: -1 before the first, then walked back down by RemoveTask.
	/// </summary>
	private int _count;

	/// <summary>
	/// Local y for the next new-task banner; reset to 0 once every banner has gone down.
	/// </summary>
	private float _deepY;

	private int _countNewTasks;

	private bool _showActive = true;

	private List <string> _newQueue = new List<string> ();
	private bool _newTaskAnimationON;


	void ShowActiveTasks ()
	{
		if (!_showActive)
		{
			return;
		}

		int childrenCount = transform.childCount;

		// Children are collected first and destroyed after the scan over child indices.
		List<GameObject> childrenToRemove = new List<GameObject> ();

		for (int i = 0; i < childrenCount; i++) 
		{
			GameObject childToCheck = transform.GetChild (i).gameObject;

			if (childToCheck.name.Contains ("TaskContainer_newTask")) 
			{
				childrenToRemove.Add (childToCheck);
			}
		}

		foreach (GameObject child in childrenToRemove) 
		{
			Destroy (child);
		}

		_newQueue.Clear ();
		_newTaskAnimationON = false;
		_countNewTasks = 0;
		_deepY = 0.0f;

		List <string> savedTasks = Services.SaveLoad.CurrentProfile.Hash [ "ActiveTasks" ] as List <string>;

		// With no saved list, the banner state is still reset but _activeTasks keeps its old
		// contents and nothing is built.
		if (savedTasks == null)
		{
			return;
		} 

		_activeTasks.Clear ();

		foreach (string task in savedTasks) 
		{
			_activeTasks.Add(task);
		}

		_showActive = true;
		// Starts at -1 so the first increment in AddNextTask lands on index 0.
		_count = -1;

		AddNextTask ();
	}

	void HideList ()
	{
		_showActive = false;

		RemoveTask ();

	}


	void OnNewTaskGoDown ()
	{
		_countNewTasks--;
		// When the last banner has gone down, new banners start from y 0 again.
		if (_countNewTasks == 0)
		{
			_deepY = 0.0f;
		}
	}

	public void AddNEWTask (string taskTitle)
	{

		if (!_showActive)
		{
			return;
		}

		// Only one banner is revealed at a time; later titles wait in _newQueue and are replayed
		// in arrival order from the oncomplete callback.
		if (_newTaskAnimationON)
		{
			_newQueue.Add(taskTitle);
			return;
		}
			
		GameObject newTask = (GameObject)Instantiate (NewTaskPrefab);


		newTask.transform.parent = transform;

		newTask.transform.localPosition = new Vector3 (0, _deepY, 0);

		PlayMakerFSM fsmInst = newTask.GetComponent <PlayMakerFSM> ();

		HutongGames.PlayMaker.FsmGameObject [] fsmLocalVars = fsmInst.FsmVariables.GameObjectVariables;

		foreach (HutongGames.PlayMaker.FsmGameObject locVar in fsmLocalVars)
		{
			// Gives the banner's FSM a reference back to this object.
			if (locVar.Name == "Parent")
				locVar.Value = gameObject;
		}

		string shownTitle = taskTitle;

		// A 40-character title keeps its first 27 characters and gains "...", 30 in total.
		if (shownTitle.Length > 30) 
		{
			shownTitle = shownTitle.Remove (27);
			shownTitle += "...";
		}

		newTask.transform.FindChild ("TitleTask").GetComponent <exSpriteFont> ().text = shownTitle;


		_newTaskAnimationON = true;
		exClipping clipping = newTask.GetComponent<exClipping> ();
		
		Hashtable tweenArgs = new Hashtable();
		tweenArgs.Add("from", 0);
		tweenArgs.Add("to", 350);
		tweenArgs.Add("time", 1);
		tweenArgs.Add("easetype", iTween.EaseType.linear);
		tweenArgs.Add("onupdate", new System.Action<object>((newVal )=>{
			// Widens the clipping from 0 to 350 over one second to reveal the banner.
			clipping.width = (float)newVal;
		}));
		
		tweenArgs.Add("oncomplete", new System.Action<object>((x )=>{
			_newTaskAnimationON = false;
			
			if (_newQueue.Count >0)
			{
				string task = _newQueue[0];
				
				_newQueue.RemoveAt(0);
				
				AddNEWTask(task);
			}
			
		}));
		
		iTween.ValueTo(newTask, tweenArgs);


		// The next banner sits 42 units further along local y.
		_deepY += 42;

		_countNewTasks++;

	}

	public void DoneTask (string taskTitle)
	{
		// Drops a completed title only if it is still waiting in the queue; a banner already shown
		// stays.
		_newQueue.Remove (taskTitle);
	}

	private void AddNextTask () 
	{
		_count++;
		if (_activeTasks.Count <= _count)
		{
			// Past the end, _count is restored so it points at the last built entry, which
			// RemoveTask starts from.
			_count--;
			return;
		}

		if (!_showActive)
		{
			return;
		}

		GameObject newTask = (GameObject)Instantiate (TaskListPrefab);
		
		
		
		newTask.transform.parent = transform;

		if (_count == 0)
		{
			newTask.transform.localPosition = Vector3.zero;
		}
		else
		{
			newTask.transform.localPosition = _tasksGO[_count-1].transform.localPosition;
		}

		string shownTitle = _activeTasks [_count];

		if (shownTitle.Length > 30) 
		{
			shownTitle = shownTitle.Remove (27);
			shownTitle += "...";
		}

		newTask.transform.FindChild ("TitleTask").GetComponent <exSpriteFont> ().text = shownTitle;
		
		_tasksGO.Add (newTask);



		// Each entry starts at the previous entry's start position; the first rises 3 units and
		// later ones 42, at speed 210, and each finished move builds the next entry.
		if (_count > 0)
		{
			iTween.MoveBy (newTask, iTween.Hash (
			    	  "y" , 42
			          , "speed", 210.0f
			          , "easetype", iTween.EaseType.easeOutBack
			          , "oncompletetarget", gameObject
			          , "oncomplete", "AddNextTask"
			          		));
		}
		else
		{
			iTween.MoveBy (newTask, iTween.Hash (
			 	 "y" , 3
				 , "speed", 210.0f
				 , "easetype", iTween.EaseType.easeOutBack
				 , "oncompletetarget", gameObject
				 , "oncomplete", "AddNextTask"
			          ));
		}

	}


	
	void RemoveTask () 
	{
		if (_count <= 0)
		{
			// At index 0 the bottom entry is destroyed along with the rest rather than animated,
			// and _showActive is set again so banners can show.
			_showActive = true;

			ClearAllTasks ();

			PlayMakerFSM fsmPlayerInst = GetComponent <PlayMakerFSM> ();

			fsmPlayerInst.Fsm.Event ("Activate");

			return;
		}

		iTween.Stop (_tasksGO [_count]);

		PlayMakerFSM fsm = _tasksGO[_count].GetComponent <PlayMakerFSM> ();

		fsm.Fsm.Event ("LeverOff");


		_count--;



		if (_count >= 0)
		{
			// Slides the removed entry to the world y of the entry below it, or to y -10 for the
			// last one, then repeats.
			iTween.MoveTo (_tasksGO [_count+1], iTween.Hash (
					  "y", _tasksGO [_count].transform.position.y
					, "speed", 310.0f
					, "easetype", iTween.EaseType.easeInSine
					, "oncompletetarget", gameObject
					, "oncomplete", "RemoveTask"
					                ));
		}
		else
		{
			iTween.MoveTo (_tasksGO [_count+1], iTween.Hash (
					  "y", -10
					, "speed", 310.0f
					, "easetype", iTween.EaseType.easeInSine
					, "oncompletetarget", gameObject
					, "oncomplete", "RemoveTask"
			                               ));
		}

	}

	private void ClearAllTasks () 
	{
		foreach (GameObject t in _tasksGO) 
		{
			Destroy (t);
		}

		_tasksGO.Clear ();
	}
}
