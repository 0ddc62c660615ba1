/*
 * Waits for a click on the target through a ClickDetectionBehaviour that OnAwake finds or adds and
 * keeps disabled until Tick.
 */
using System.Collections;
using UnityEngine;

public class ClickDetection : GameAction
{
	[SerializeField]
	private GameObject _target;
	private ClickDetectionBehaviour _cdb;
	[SerializeField]
	private bool _disableCollider = true;
	[SerializeField]
	protected CursorIcon _cursorIcon = CursorIcon.Active;	
	
	public CursorIcon cursorIcon
	{
		get { return _cursorIcon; }
		set	{ _cursorIcon = value; }
	}
	
	protected override void OnAwake (System.Collections.Hashtable sdm)
	{
		base.OnAwake (sdm);
		_cdb = _target.GetComponent<ClickDetectionBehaviour>();
		if (_cdb == null)
		{
			_cdb = _target.AddComponent<ClickDetectionBehaviour>();
		}

		// Targets that are hidden objects get no cursor and keep their collider, overriding both
		// serialized settings.
		if (_cdb.GetComponent<HiddenObject>() == null)
		{
			_cdb.cursorIcon = _cursorIcon;
			_cdb.disableCollider = _disableCollider;
		}
		else
		{
			_cdb.cursorIcon = _cursorIcon = CursorIcon.NoCursor;
			_cdb.disableCollider = _disableCollider = false;
		}
	
		_cdb.isActive = _cdb.enabled = false;			
	}
	
	public override IEnumerator Tick()
	{
		// Tick subscribes, then enables the behaviour and its collider; OnClick unsubscribes and
		// ends the Running loop with Complete.
		_cdb.onDone += OnClick;
		_cdb.isActive = _cdb.enabled = _cdb.colliderEnabled = true;
		state = ActionState.Running;
		while (state == ActionState.Running)
		{
			yield return null;
		}
	}

	private void OnClick(GameObject sender, System.EventArgs e)
	{
		_cdb.onDone -= OnClick;
		state = ActionState.Complete;
	}
}
