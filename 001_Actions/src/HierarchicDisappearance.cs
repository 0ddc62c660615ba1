/*
 * Fades out every MeshRenderer under the target over _time, waiting on the first one only; at
 * least one MeshRenderer must exist.
 */
using System.Collections;
using UnityEngine;

public class HierarchicDisappearance : LogicAction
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
			StartCoroutine(renderers[i].Disappear(_time));
		}
		yield return StartCoroutine(renderers[0].Disappear(_time));
		state = ActionState.Complete;
	}
}
