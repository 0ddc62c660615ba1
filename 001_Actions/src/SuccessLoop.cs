/*
 * Repeats its single child until the child has succeeded _nIterations times, then completes. A
 * child failure fails the loop and a child Complete completes it. Each pass ticks the child once
 * and waits a frame.
 */
using System.Collections;
using UnityEngine;

public class SuccessLoop : Decorator
{
	[SerializeField]
	private int _nIterations;

	public override IEnumerator Tick()
	{
		state = ActionState.Running;
		
		int i = 0;
			
		while (state == ActionState.Running)
		{
			if (_nIterations == -1)
			{
				state = ActionState.Complete;
				yield return null;
			}
			
			yield return _actionList[0].StartCoroutine( _actionList[0].Tick() );
			
			if (_actionList[0].state == ActionState.Failure)
			{
				// Failure stops the while loop after this pass.
				state = ActionState.Failure;
				yield return null;
			}
			
			if (_actionList[0].state == ActionState.Success)
			{
				if (_nIterations == 0)
				{
					yield return null;
				}
				
				// Eu quero que ele seja pelo menos 1x, e que a _actionList[0] tenha tentado ser executada nIterations vezes.
				if (i == _nIterations - 1)
				{
					// Clearing _repeat keeps OnStateChanged from turning this Complete into
					// Success. With _nIterations of 2, the second success, when i is 1, lands
					// here.
					_repeat = false;
					state = ActionState.Complete;
				}
				else
				{
					i++;
				}
			}
			
			if (_actionList[0].state == ActionState.Complete)
			{
				_repeat = false;
				state = ActionState.Complete;
				yield return null;
			}
			
			yield return null;
		}
	}
}
