/*
 * Completes when the player left-clicks while holding the inventory object named _name and the
 * click ray hits a collider with the target's name; until then it polls every frame.
 */
using System.Collections;
using UnityEngine;


public class ApplyObject : LogicAction
{
	[SerializeField]
	private GameObject _target;
	[SerializeField]
	private string _name = string.Empty;
	
	public override IEnumerator Tick ()
	{
		state = ActionState.Running;
		while (state == ActionState.Running)
		{
			var takenObject = Services.HUD.TabInventory.TakenObject;
			if (Input.GetMouseButtonDown(0) &&
			    takenObject != null &&
			    takenObject.name == _name)
			{
				// The ray starts at z -100 and points along +z through the clicked point's x and
				// y.
				var pos = Services.GUICamera.ScreenToWorldPoint(Input.mousePosition);
				pos.z = -100f;
				var hits = Physics.RaycastAll(pos, new Vector3(0f, 0f, 500f));
				foreach (var hit in hits)
				{
					if (hit.collider != null && hit.collider.name == _target.name)
					{
						state = ActionState.Complete;
					}
				}
			}
			yield return null;
		}
	}
}
