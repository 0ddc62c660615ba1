/*
 * On entering its state, walks the _tools array and calls Finish once per entry; the entries
 * themselves are never read.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

namespace Actions {
	[ActionCategory(ActionCategory.GUI)]
	[Tooltip("Instantly add specified tools to the inventory, starting at next free slot.")]
	public class SpawnTools : FsmStateAction
	{	
		public GameObject[] _tools;
		
		public override void Reset()
		{
			_tools = null;
		}
		
		public override void OnEnter()
		{
			int length = _tools.Length;
			for(int i = 0; i < length; i++){
				Finish();
			}
		}
	}
}
