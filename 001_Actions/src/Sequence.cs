/*
 * Runs its children one after another and takes the state of the last child, or of the first child
 * that fails. Children already Complete are skipped, and while saved state is restored, children
 * in Success are skipped too. The Sequence becomes Complete only when every child is Complete.
 */
using UnityEngine;
using System.Collections;

public class Sequence : Composite
{
	public override IEnumerator Tick()
	{
		if (state != ActionState.Complete)
		{
			state = ActionState.Running;
			int i = 0;
			
			while (state == ActionState.Running)
			{
				if (_actionList[i].state != ActionState.Complete)
				{
					if (!_restoringState || _actionList[i].state != ActionState.Success)
					{
						yield return _actionList[i].StartCoroutine( _actionList[i].Tick() );
						_restoringState = false;
					}
				}
				
				// With three children where the second fails, i stops at 1 and the sequence takes
				// Failure.
				if (i == _actionList.Count - 1 ||
					_actionList[i].state == ActionState.Failure)
				{
					state = _actionList[i].state;
				}
				else
				{
					i++;
				}
				
				yield return null;		
			}
			
			// Verifico se todas as ações dessa composite são complete, para passar esse estado para ela.
			for (i = 0; i < _actionList.Count; i++)
			{
				if (_actionList[i].state != ActionState.Complete)
				{
					break;
				}
			}
			
			if (i == _actionList.Count)
			{
				_repeat = false;
				state = ActionState.Complete;
			}
		}
		
		// Cleared even when the Sequence was already Complete, so the restoring flag does not
		// outlive this tick.
		_restoringState = false;
	}
}
