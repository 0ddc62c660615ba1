using System.Collections;
using UnityEngine;

/// <summary>
/// Repeats its child while it succeeds, up to _nIterations times, then reports Success.
/// </summary>
public class Loop : Decorator
{
	[SerializeField]
	private int _nIterations;

	public override IEnumerator Tick()
	{
		state = ActionState.Running;
			
		int iteration = 0;
		
		while (state == ActionState.Running)
		{
			if (_nIterations == -1)
			{
				state = ActionState.Success;
				yield return null;
			}
			
			yield return _actionList[0].StartCoroutine( _actionList[0].Tick() );
			
			if (_actionList[0].state == ActionState.Success)
			{
				// With 0, the count is never reached and the loop runs until the child completes.
				if (_nIterations == 0)
				{
					yield return null;
				}
				
				// Eu quero que ele seja pelo menos 1x, e que a _actionList[0] tenha tentado ser executada nIterations vezes.
				if (iteration == _nIterations - 1)
				{
					state = ActionState.Success;
				}
				else
				{
					iteration++;
				}
			}
			
			if (_actionList[0].state == ActionState.Complete)
			{
				_repeat = false;
				state = ActionState.Complete;
			}
			
			yield return null;
		}
	}
}
