using System.Collections;
using UnityEngine;

public class Parallel : Composite
{
	public override IEnumerator Tick()
	{
		if (state != ActionState.Complete)
		{
			state = ActionState.Running;
			foreach (var action in _actionList)
			{
				// Completed children are not restarted.
				if (action.state != ActionState.Complete)
				{
					action.StartCoroutine(action.Tick());
				}
			}
			while (state == ActionState.Running)
			{
				// The scan stops at the first child that is Running, Failure, or in any state
				// other than Inactive or Complete. A Failure settles state at once; otherwise only
				// a full scan does: all Complete gives Complete, and any Inactive gives Success.
				var failure = false;
				var complete = true;
				var i = -1;
				for (i = 0; i < _actionList.Count; i++)
				{
					if (_actionList[i].state == ActionState.Running)
					{
						break;
					}
					if (_actionList[i].state == ActionState.Failure)
					{
						failure = true;
						break;
					}
					if (_actionList[i].state != ActionState.Complete)
					{
						complete = false;
					}
					if (_actionList[i].state != ActionState.Inactive &&
						_actionList[i].state != ActionState.Complete)
					{
										break;
					}
				}
				if (i == _actionList.Count || failure)
				{
					if (failure)
					{
						state = ActionState.Failure;
					}
					else if (complete)
					{
						// _repeat is cleared only on Complete.
						_repeat = false;
						state = ActionState.Complete;
					}
					else
					{
						state = ActionState.Success;
					}
				}
				yield return null;
			}
		}
	}
}
