/*
 * Adds the configured task to the HUD book when its id is non-empty, and reports Success even when
 * it is empty.
 */
using System.Collections;
using UnityEngine;

public class AddTask : LogicAction
{
	[SerializeField]
	private string _idTask;
	private IHUD _hud;

	public override IEnumerator Tick()
	{
		AddNewTask();
		state = ActionState.Success;
		yield return null;
	}

	private void AddNewTask()
	{
		if (!string.IsNullOrEmpty(_idTask))
		{
			_hud = Services.HUD;
			_hud.Book.AddTask(_idTask);
		}
	}
}
