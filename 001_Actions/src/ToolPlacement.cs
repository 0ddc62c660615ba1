/*
 * Waits for the named tool to be applied to the target through a ToolPlacementBehaviour that
 * OnStart adds disabled and Tick enables.
 */
using System.Collections;
using UnityEngine;

public class ToolPlacement : GameAction
{
	[SerializeField]
	private GameObject _target;
	private ToolPlacementBehaviour _tpb;
	[SerializeField]
	private string _toolName = string.Empty;
	[SerializeField]
	protected CursorIcon _cursorIcon = CursorIcon.Gears;	
	
	public CursorIcon cursorIcon
	{
		get { return _cursorIcon; }
		set	{ _cursorIcon = value; }
	}
	
	protected override void OnStart (System.Collections.Hashtable sdm)
	{
		// Unlike ClickDetection, which looks for an existing behaviour first, this always adds a
		// new component.
		_tpb = _target.AddComponent<ToolPlacementBehaviour>();
		_tpb.toolName = _toolName;
		_tpb.disableCollider = true;
		_tpb.isActive = _tpb.enabled = _tpb.colliderEnabled = false;
		_tpb.cursorIcon = _cursorIcon;
	}
	
	public override IEnumerator Tick ()
	{
		// OnDone unsubscribes and sets Complete, which ends the Running loop.
		_tpb.onDone += OnDone;
		_tpb.isActive = _tpb.enabled = _tpb.colliderEnabled = true;
		state = ActionState.Running;
		while (state == ActionState.Running)
		{
			yield return null;
		}
	}
	
	private void OnDone(GameObject sender, System.EventArgs e)
	{
		_tpb.onDone -= OnDone;
		state = ActionState.Complete;
	}
}
