/*
 * Base for single-child actions: it runs the first child's Tick to its end, then marks itself
 * Complete.
 */
using System.Collections;

public abstract class Decorator : Composite
{
	public override IEnumerator Tick()
	{
		state = ActionState.Running;
		
		yield return _actionList[0].StartCoroutine( _actionList[0].Tick() );
					
		state = ActionState.Complete;
	}
}
