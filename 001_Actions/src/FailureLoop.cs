/*
 * Repeats its single child until the child has failed _nIterations times, and treats a child
 * success as its own failure. Each pass ticks the child once. A child Complete ends the loop as
 * Complete.
 */
using System.Collections;
using UnityEngine;

public class FailureLoop : Decorator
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
				state = ActionState.Complete;
				yield return null;
			}
			
			yield return _actionList[0].StartCoroutine( _actionList[0].Tick() );
		
			// A child success sets Failure, which stops the while loop after this pass.
			if (_actionList[0].state == ActionState.Success)
			{
				state = ActionState.Failure;
				yield return null;
			}
			
			if (_actionList[0].state == ActionState.Failure)
			{
				if(_nIterations == 0)
				{
					yield return null;
				}
				
				// Eu quero que ele seja pelo menos 1x, e que a _actionList[0] tenha tentado ser executada nIterations vezes.
				if (iteration == _nIterations - 1)
				{
					// Clearing _repeat keeps OnStateChanged from turning this Complete into
					// Success. With _nIterations of 3, iteration starts at 0 and reaches 2 on the
					// third failure, which lands here.
					_repeat = false;
					state = ActionState.Complete;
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
