/*
 * Holds an ordered, serialized list of child actions with list-style access. A root composite with
 * children starts its own Tick on start, and a reset is passed on to every child.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class Composite : LogicAction
{
	[SerializeField]
	protected List<LogicAction> _actionList = new List<LogicAction>();
	

	public List<LogicAction> actionList
	{
		get { return _actionList; }
	}

	public LogicAction this[int i]
	{
		get { return _actionList[i]; }
		set { _actionList[i] = value; }
	}

	public virtual void AddAction(LogicAction action)
	{
		_actionList.Add(action);
	}

	public virtual void RemoveAction(LogicAction action)
	{
		_actionList.Remove(action);
	}

	public virtual void DestroyAction(LogicAction action)
	{
		_actionList.Remove(action);
		Destroy(action);
	}

	public virtual bool ContainsAction(LogicAction action)
	{
		return _actionList.Contains(action);
	}
	
	protected override void OnStart (System.Collections.Hashtable sdm)
	{
		// Only the root composite starts ticking, and only if it has children and is not already
		// Complete.
		if (_root && _actionList.Count > 0 && state != ActionState.Complete)
		{
			StartCoroutine(Tick());
		}
	}
	
	public override void OnReset ()
	{
		// Complete survives a reset, so a finished composite stays finished, while its children
		// are reset regardless.
		if (state != ActionState.Complete && state != ActionState.Inactive)
		{
			state = ActionState.Inactive;
		}
		foreach (var action in _actionList)
		{
			action.OnReset();
		}
	}
}
