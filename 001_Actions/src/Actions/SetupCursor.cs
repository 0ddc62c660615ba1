/*
 * On entering its state, switches the cursor between hardware and software and stores the choice
 * in the current profile's IsSystemCursor flag. It also sets the FSM's start state to Checked or
 * Unchecked to match the choice. It never calls Finish.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

namespace Actions {
	[ActionCategory(ActionCategory.Logic)]
	[Tooltip("Enable/Disable hardware cursor.")]
	public class SetupCursor : FsmStateAction
	{
		
		public bool isHardware = true;
		
		public override void Reset()
		{
			isHardware = true;
		}
		
		/// <summary>
		/// Code that runs on entering the state.
		/// </summary>
		public override void OnEnter()
		{
			if (isHardware){
				Services.Cursor.State =	CursorState.Hardware;
				Services.SaveLoad.CurrentProfile.IsSystemCursor = true; // save setting
				Fsm.StartState = "Checked";
			}else{
				Services.Cursor.State =	CursorState.Software;
				Services.SaveLoad.CurrentProfile.IsSystemCursor = false; // save setting
				Fsm.StartState = "Unchecked";
			}
		}
	}
}
