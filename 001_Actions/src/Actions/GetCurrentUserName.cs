using HutongGames.PlayMaker;
using UnityEngine;
 
namespace Actions
{
[ActionCategory("GameLogic")]
[Tooltip("Return Current Name Profile")]
 
public class GetCurrentUserName : FsmStateAction
{
	public FsmString store;
    public StringID Default = new StringID("gui", string.Empty);
	
	// Our reset function for when we re-use or edit our action.
	public override void Reset()
	{
		store = null; 
	}
	
	// Code that runs on entering the state.
	public override void OnEnter()
	{
      string name = Services.SaveLoad.Config.CurrentProfileName;
      // An empty profile name is shown as the localized Default string instead.
      if (name == string.Empty)
      {
        name = Services.Localizator.GetString(Default);
      }
      store.Value = name;
	  Finish();
	}
}
}
