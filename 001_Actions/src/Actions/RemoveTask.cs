/*
 * On entering its state, passes the configured id to the HUD book's RemoveTask and finishes in the
 * same frame, never waiting on the book.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

namespace Actions {
	[ActionCategory("GameLogic")]
	[Tooltip("Mark task in the book as done.")]
	public class RemoveTask : FsmStateAction
	{	
		[RequiredField]
		public FsmString id;

		public override void Reset()
		{
		}
		
		public override void OnEnter()
		{
			Services.HUD.Book.RemoveTask(id.Value);
			Finish();
		}
	}
}
