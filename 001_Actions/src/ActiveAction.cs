/*
 * Activates the target, hides its renderer, then runs Appear(2.0f) on it.
 */
using UnityEngine;

public class ActiveAction : IGameAction
{
	public override void Do(MyParams p)
	{
		p.go.transform.Activate();
		p.go.renderer.Hide();
		StartCoroutine(p.go.renderer.Appear(2.0f));
	}
}
