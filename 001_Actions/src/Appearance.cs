/*
 * Hides the target's renderer and waits while it appears over _time. A target without its own
 * renderer has every renderer in its children fade in at once, and the action waits a fixed _time.
 */
using UnityEngine;
using System.Collections;

public class Appearance : LogicAction
{
	[SerializeField]
	private GameObject _target;
	[SerializeField]
	private float _time = 1.0f;

	public override IEnumerator Tick()
	{
		var renderer = _target.renderer;
		if (renderer != null)
		{			
			renderer.Hide();
			yield return StartCoroutine(renderer.Appear(_time));
			state = ActionState.Complete;
		}
		else
		{
			var renderers = _target.GetComponentsInChildren<Renderer>();
			foreach (var r in renderers)
			{
				r.Hide();
				StartCoroutine(r.Appear(_time));
			}
			yield return new WaitForSeconds(_time);
			state = ActionState.Complete;
		}
	}
}
