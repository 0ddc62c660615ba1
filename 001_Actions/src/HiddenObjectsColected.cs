/*
 * Subscribes to HiddenObject's static onCollected event, unsubscribes on its first firing, and
 * completes when the next frame's check sees the flag.
 */
using System.Collections;
using UnityEngine;


public class HiddenObjectsColected : LogicAction
{
	private bool _hoAreCollected;
	
	private void OnCollected(GameObject sender, System.EventArgs e)
	{
		HiddenObject.onCollected -= OnCollected;
		_hoAreCollected = true;
	}
	
	public override IEnumerator Tick ()
	{
		HiddenObject.onCollected += OnCollected;
		while (!_hoAreCollected)
		{
			yield return null;
		}
		state = ActionState.Complete;
	}
}
