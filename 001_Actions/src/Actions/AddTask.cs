/*
 * PlayMaker action that, on entering its state, adds the task with the configured id to the HUD
 * book and finishes in the same frame.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

namespace Actions {
	[ActionCategory("GameLogic")]
	[Tooltip("Add task to book.")]
	public class AddTask : FsmStateAction
	{	
		[RequiredField]
		public FsmString id;

		public override void Reset()
		{
		}
		
		public override void OnEnter()
		{
			Services.HUD.Book.AddTask(id.Value);
			Finish();
		}
	}
}
