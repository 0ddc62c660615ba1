/*
 * Plays the default clip, or the named one, and completes on the first frame the Animation is no
 * longer playing.
 */
using UnityEngine;
using System.Collections;

public class PlayingAnimation : LogicAction
{
	[SerializeField]
	private Animation _target;
	[SerializeField]
	private string _animation = string.Empty;
	
	public override IEnumerator Tick ()
	{
		state = ActionState.Running;
		if (string.IsNullOrEmpty(_animation))
		{
			_target.Play();
		}
		else
		{
			_target.Play(_animation);
		}
		while(state == ActionState.Running)
		{
			if (!_target.isPlaying)
			{
				state = ActionState.Complete;
			}
			yield return null;
		}
	}
}
