/*
 * Removes the configured task from the HUD book when its id is non-empty, and reports Success even
 * when it is empty.
 */
using System.Collections;
using UnityEngine;

public class DeleteTask : LogicAction
{
	[SerializeField]
	private string _idTask;
	private IHUD _hud;

	public override IEnumerator Tick()
	{
		DelTask();
		state = ActionState.Success;
		yield return null;
	}

	private void DelTask()
	{
		if (!string.IsNullOrEmpty(_idTask))
		{
			_hud = Services.HUD;
			_hud.Book.RemoveTask(_idTask);
		}
	}
}
