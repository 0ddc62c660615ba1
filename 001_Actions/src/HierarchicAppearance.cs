/*
 * Hides every MeshRenderer under the target and fades them in over _time, waiting only on the
 * first one, which is the target's own when it has one.
 */
using System.Collections;
using UnityEngine;


public class HierarchicAppearance : LogicAction
{
	[SerializeField]
	private Renderer _target;
	[SerializeField]
	private float _time = 1f;
	
	public override IEnumerator Tick ()
	{
		state = ActionState.Running;
		var renderers = _target.GetComponentsInChildren<MeshRenderer>();
		for (var i = 1; i < renderers.Length; i++)
		{
			renderers[i].Hide();
			StartCoroutine(renderers[i].Appear(_time));
		}
		renderers[0].Hide();
		yield return StartCoroutine(renderers[0].Appear(_time));
		state = ActionState.Complete;
	}
}
