/*
 * Declares a GameLogic action whose only member is an empty constructor; it overrides no state
 * callbacks.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

namespace Actions {
	[ActionCategory("GameLogic")]
	[Tooltip("Wait for tools usage on the object, and drop events.")]
	public class UseTools : FsmStateAction
	{
		public UseTools(){
		}

	}
}
