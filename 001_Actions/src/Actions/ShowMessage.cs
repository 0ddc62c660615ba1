/*
 * On entering its state, asks the HUD to show the message numbered _id, which is zero after Reset,
 * and finishes immediately.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

namespace Actions {
	[ActionCategory(ActionCategory.GUI)]
	[Tooltip("Show message box.")]
	public class ShowMessage : FsmStateAction
	{	
		public int _id;
		
		public override void Reset()
		{
			_id = 0;
		}
		
		public override void OnEnter()
		{
			Services.HUD.ShowMessageNew(_id);
			Finish();
		}
	}
}
