/*
 * Runs all unfinished children at once and ends with the state of the first child, in list order,
 * that reaches Success, Complete or Failure. It then resets itself, and if any child is Complete
 * it becomes Complete with repeat turned off. A Selector that is already Complete does nothing.
 */
using UnityEngine;
using System.Collections;

public class Selector : Composite
{
	public override IEnumerator Tick()
	{
		if (state != ActionState.Complete)
		{
			state = ActionState.Running;
			
			foreach (LogicAction action in _actionList)
			{
				if (action.state != ActionState.Complete)
				{
					// Children are started but not awaited, so they run side by side.
					action.StartCoroutine( action.Tick() );
				}
			}
			
			while (state == ActionState.Running)
			{
				for (int i = 0; i < _actionList.Count; i++)
				{
					if (_actionList[i].state == ActionState.Success ||
						_actionList[i].state == ActionState.Complete ||
						_actionList[i].state == ActionState.Failure)
					{
						state = _actionList[i].state;
						break;
					}
				}
				
				yield return null;		
			}
			
			// OnReset keeps Complete or Success and turns Failure back into Inactive.
			OnReset();

			for (int i = 0; i < _actionList.Count; i++)
			{
				if (_actionList[i].state == ActionState.Complete)
				{
					_repeat = false;
					state = ActionState.Complete;
				}
			}
		}
	}
}
