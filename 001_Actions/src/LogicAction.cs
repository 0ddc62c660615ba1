/*
 * Base of the action tree. Every action has a state, runs through a Tick coroutine, and is saved
 * and restored by its serialization key. State changes go through the state setter, which fires a
 * static onStateChanged event and then applies the repeat rule. On wake, each action registers
 * itself by id in a static map. If saved data exists, it restores its state and sets a shared
 * restoring flag that Sequence reads. Setting a target adds a TotalSaver to the target's game
 * object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public abstract class LogicAction : Serializable, ILogicAction
{
	/// <summary>
	/// Payload for onStateChanged, naming the action and its new state.
	/// </summary>
	public class StateChangedArgs : EventArgs
	{
		public LogicAction action;
		public ActionState state;

		public StateChangedArgs(LogicAction action, ActionState state)
		{
			this.action = action;
			this.state = state;
		}
	}

	/// <summary>
	/// Because the event is static, one subscriber sees state changes of every action, and the
	/// sender is that action's game object.
	/// </summary>
	public static event Handler<StateChangedArgs> onStateChanged;

	/// <summary>
	/// Keyed by id. A second action with an id already present is not added, so the first one
	/// registered stays.
	/// </summary>
	protected static Dictionary<int, LogicAction> _actionMap = new Dictionary<int, LogicAction>();

	// _hud não vai aparecer nos fields
	private static string[] _fieldExceptions =
	{ "_hud", "_expanded", "_restoringState", "_repeat", "_target", "_comment", "_awaken", "_started", "_state", "_isCustomSerializationKey", "_serializationKey", "_actionList", "_root", "_id" };
	/// <summary>
	/// Shared by all actions. It is set while saved state is restored and cleared by Sequence once
	/// it has ticked a child.
	/// </summary>
	protected static bool _restoringState = false;
	
	[SerializeField]
	[HideInInspector]
	protected bool _root = false;
	public bool root
	{
		get { return _root; }
		set { _root = value; }
	}
	
	[HideInInspector]
	[SerializeField]
	private bool _expanded = true;
	public bool expanded
	{
		get { return _expanded; }
		set { _expanded = value; }
	}

	[SerializeField]
	protected string _comment = string.Empty;
	public string comment
	{
		get { return _comment; }
		set { _comment = value; }
	}

	[SerializeField]
	private ActionState _state = ActionState.Inactive;
	public ActionState state
	{
		get { return _state; }
		set
		{
			// Assigning the same state again fires nothing, and SetState and direct _state writes
			// bypass the event entirely.
			if (value != _state)
			{
				_state = value;
				OnStateChanged(value);
			}
		}
	}

	protected virtual void OnStateChanged(ActionState state)
	{
		var handler = onStateChanged;
		if (handler != null) {
			handler(gameObject, new StateChangedArgs(this, state));
		}
		
		// Handling repeat.
		if (_repeat)
		{
			// With repeat on, Complete is stored as Success, so Sequence and Selector tick the
			// action again, since they skip only Complete children. Without repeat, Success is
			// stored as Complete. Listeners were already told the unconverted state.
			if (state == ActionState.Complete)
			{
				_state = ActionState.Success;
			}
		}
		else if (state == ActionState.Success)
		{
			_state = ActionState.Complete;
		}
	}

	// atribui _target de acordo com o tipo da Action
	private FieldInfo _targetField;
	
	/// <summary>
	/// Reads and writes the subclass's _target field through _targetField, which stays null until
	/// GetTargetType has run.
	/// </summary>
	public object target
	{
		get
		{
			return _targetField.GetValue(this);
		}
		set
		{
			// The != here compares object references, so only a different reference triggers the
			// write.
			if (value != _targetField.GetValue(this))
			{
				_targetField.SetValue(this, value);
				
				if (value != null)
				{
					var tValue = _targetField.GetValue(this);
					Type valueType = tValue.GetType();
					
					// Any GameObject or Component target gets one TotalSaver on its game object,
					// so that object's active flag, renderer switch and local position are saved
					// as well.
					if (valueType == typeof(GameObject))
					{
						GameObject go = (GameObject)tValue;
						if (go.GetComponent<TotalSaver>() == null)
						{
							go.AddComponent<TotalSaver>();
						}
					}
					else if (valueType.IsSubclassOf(typeof(Component)))
					{
						Component component = (Component)tValue;
						if (component.gameObject.GetComponent<TotalSaver>() == null)
						{
							component.gameObject.AddComponent<TotalSaver>();
						}
					}
				}
			}
		}
	}

	
	/// <summary>
	/// Stays -1 until assigned. The id keys _actionMap and forms part of the serialization key.
	/// </summary>
	[SerializeField]
	[HideInInspector]
	protected int _id = -1;
	public int id
	{
		get { return _id; }
		set { _id = value; }
	}

	[SerializeField]
	protected bool _repeat = false;
	public bool repeat
	{
		get { return _repeat; }
		set { _repeat = value; }
	}

	public bool isForcing = false;
	
	public System.Type GetTargetType()
	{
		Type targetType = null;
		
		var myType = GetType();
		
		// DeclaredOnly limits the lookup to the concrete subclass, so a _target declared on a base
		// class is not found and null is returned.
		_targetField = myType.GetField("_target",   BindingFlags.NonPublic | 
													BindingFlags.Instance |
													BindingFlags.DeclaredOnly);
		
		if (_targetField != null)
		{
			targetType = _targetField.FieldType;
		}
		
		return targetType;
	}
	
	public abstract IEnumerator Tick();
	
	/// <summary>
	/// Lists non-public instance fields minus the names in _fieldExceptions. The inner loop leaves
	/// j equal to the exception count only when no name matched.
	/// </summary>
	public string[] GetFieldNames()
	{
		var myType = GetType();
		FieldInfo[] fields = myType.GetFields(BindingFlags.NonPublic | BindingFlags.Instance);

		List<string> names = new List<string>();

		for (int i = 0; i < fields.Length; i++)
		{
			int j;
			for (j = 0; j < _fieldExceptions.Length; j++)
			{
				if (fields[i].Name == _fieldExceptions[j])
				{
					break;
				}
			}

			if (j == _fieldExceptions.Length)
			{
				names.Add(fields[i].Name);
			}
		}

		return names.ToArray();
	}

	protected void Awake()
	{
		// Joins id and level name, so id 12 in a level named Menu gives "12.Menu". The key is set
		// before base.Awake runs.
		_serializationKey = _id.ToString() + "." + Application.loadedLevelName;
		
		base.Awake();
	}

	protected override void OnAwake(Hashtable sdm)
	{
		if (sdm != null) 
		{
			_restoringState = true;// Assim SEqueences e selectors não vão sair do estado 'Running'

			// _state is written directly, so no event fires and the repeat rule is not applied on
			// restore.
			_state = (ActionState)((int)sdm["_state"]);
		}
		
		if (!_actionMap.ContainsKey(id))
		{
			_actionMap.Add(id, this);
		}
	}

	protected override void OnSaving(Hashtable sdm)
	{
		sdm["_state"] = _state;
	}

	/// <summary>
	/// Sets the state without firing the event or applying the repeat rule.
	/// </summary>
	public void SetState(ActionState state)
	{
		_state = state;
	}

	/// <summary>
	/// Finished actions, Complete or Success, keep their state, and any other state goes back to
	/// Inactive.
	/// </summary>
	public virtual void OnReset()
	{
		if (_state != ActionState.Complete &&
			_state != ActionState.Success)
		{
			_state = ActionState.Inactive;
		}
	}
}
