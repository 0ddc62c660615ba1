/*
 * Fades the target's renderer out over _time and waits for it. Without its own renderer, all child
 * renderers fade together and the action waits a fixed _time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class Disappearance : LogicAction
{
	[SerializeField]
	private GameObject _target;
	[SerializeField]
	private float _time = 1f;
	
	public override IEnumerator Tick ()
	{
		var renderer = _target.renderer;
		if (renderer != null)
		{
			yield return StartCoroutine(renderer.Disappear(_time));
			state = ActionState.Complete;
		}
		else
		{
			var renderers = _target.GetComponentsInChildren<Renderer>();
			foreach (var child in renderers)
			{
				StartCoroutine(child.Disappear(_time));
			}
			yield return new WaitForSeconds(_time);
			state = ActionState.Complete;
		}
	}
}
