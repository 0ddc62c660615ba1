using HutongGames.PlayMaker;
using UnityEngine;
 
namespace Actions
{
[ActionCategory("GameLogic")]
[Tooltip("Save config")]
 
public class SaveConfig : FsmStateAction
{
	// Our reset function for when we re-use or edit our action.
	public override void Reset()
	{
	}
	
	// Code that runs on entering the state.
	public override void OnEnter()
	{
	  Debug.Log("ACTIONS: COLLETIONSERVICECOMMANDs");
      // Saves the current profile, which holds the volumes, full-screen choice and book records.
      Services.SaveLoad.SaveCurrentProfile(false);      	  
	  Finish();
	}
}
}
