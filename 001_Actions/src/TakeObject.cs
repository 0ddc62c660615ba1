/*
 * Lets the player carry the target with the mouse as the inventory's taken object, then puts it
 * back unless it was destroyed meanwhile, and reports Success.
 */
using UnityEngine;
using System.Collections;

public class TakeObject : LogicAction
{
	[SerializeField]
	private GameObject _target;

	bool _isTaken;
	int _initialLayer;
	Vector3 _initialPosition = Vector3.zero;

	public override IEnumerator Tick()
	{
		yield return StartCoroutine("Take");
		state = ActionState.Success;
	}

	private IEnumerator Take()
	{
		_isTaken = true;
		Services.Cursor.Icon = CursorIcon.Hand;
		_initialLayer = _target.layer;
		_initialPosition = _target.transform.position;
		Services.HUD.TabInventory.TakenObject = _target;
		// Raycasts skip the Ignore Raycast layer, so clicks pass through the carried object; its
		// original layer and position are restored afterwards.
		_target.layer = LayerMask.NameToLayer("Ignore Raycast");
		// Carrying ends on a right click, when the target is destroyed, or when its renderer is no
		// longer visible to any camera.
		while(_isTaken && _target != null && _target.renderer.isVisible)
		{
			// The Vector2 cast drops z, so the carried object sits at z 0.
			var pos = (Vector2)Services.GUICamera.ScreenToWorldPoint(Input.mousePosition);
			_target.transform.position = pos;
			if (Input.GetMouseButtonDown(1))
			{
				_isTaken = false;
				Services.HUD.TabInventory.TakenObject = null;
			}
			yield return null;
		}
		// A target destroyed while carried (ItemPlace took it) ends the carry: nothing to put back.
		if (_target == null)
		{
			Services.HUD.TabInventory.TakenObject = null;
			Services.Cursor.Icon = CursorIcon.Arrow;
			yield break;
		}
		_target.transform.position = _initialPosition;
		_target.layer = _initialLayer;
		Services.Cursor.Icon = CursorIcon.Arrow;
	}
}
