/*
 * Plays the named SuperSprite animation, which PlayAnim starts again before polling IsAnimating
 * every frame, and reports Success once it stops.
 */
using System.Collections;
using UnityEngine;

public class PlayingSuperSpriteAnimation : LogicAction
{
	[SerializeField]
	private SuperSprite _target;
	
	[SerializeField]
	private string _animationName = string.Empty;
	
	public override IEnumerator Tick()
	{
		state = ActionState.Running;
		_target.PlayAnim(_animationName);
		
		yield return StartCoroutine(PlayAnim());
		
		state = ActionState.Success;
	}
	
	private IEnumerator PlayAnim()
	{
		_target.PlayAnim(_animationName);
		while (_target.IsAnimating())
		{
			yield return null;
		}
	}
}
