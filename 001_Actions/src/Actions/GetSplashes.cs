/*
 * On entering its state, calls Init on the Splash object assigned in the inspector and finishes at
 * once, without waiting for any result.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using ValteLix;

namespace Actions {
	[ActionCategory(ActionCategory.Storage)]
	[Tooltip("Get bla bla bla")]
	public class GetSplashes : FsmStateAction
	{	
		public Splash Splash;
		
		public override void Reset()
		{
			
		}
		
		public override void OnEnter()
		{
			Splash.Init();
			Finish();
		}
	}
}
