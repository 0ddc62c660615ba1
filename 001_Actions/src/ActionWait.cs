/*
 * Game action that waits p.param2 seconds in a coroutine, then loads scene 2.
 */
using System.Collections;
using UnityEngine;

public class ActionWait : IGameAction
{
	float time;

	public override void Do(MyParams p)
	{
		time = p.param2;
		StartCoroutine(Wait());
	}

	IEnumerator Wait()
	{
		yield return new WaitForSeconds(time);
		Application.LoadLevel(2);
	}
}
