using HutongGames.PlayMaker;
using UnityEngine;
using System.Collections.Generic;

namespace Actions
{
[ActionCategory(ActionCategory.Logic)]
[Tooltip("Add record to the book pages")] 
	
public class AddBookRecord : FsmStateAction
{
  public BookContents contentName = BookContents.RecLoc01_1;
  private GlobalBool _boolVar;
	
	// Our reset function for when we re-use or edit our action.
	public override void Reset()
	{
    contentName = BookContents.RecLoc01_1;
	}
	
	// Code that runs on entering the state.
	public override void OnEnter()
	{
    // Book entries are stored as name strings under BookRecords; a missing value starts a new
    // list.
    List<string> records = Services.SaveLoad.CurrentProfile.Hash["BookRecords"] as List<string>;
    if (records == null) records = new List<string>();
    var name = contentName.ToString();
    // Duplicates are skipped, so the list and the record's flag (isRecLoc01_1 for RecLoc01_1)
    // change only on the first add.
    if ( !records.Contains(name) )
    {
        records.Add(name);
        Services.SaveLoad.CurrentProfile.Hash["BookRecords"] = records;
        _boolVar = (GlobalBool)System.Enum.Parse(typeof(GlobalBool), "is" + name);
        Services.SaveLoad.CurrentProfile.Hash[_boolVar.ToString()] = true;
    }
    
    // Sound and diary animation play every time, even if the entry already existed.
    Owner.GetComponent<PlayMakerFSM>().StartCoroutine(PlaySound.PlayTestSound("menusnd_20"));
    AnimateDiary();
    Finish();
	}
    
    private void AnimateDiary()
    {
        // Depends on the HUD object at this exact path carrying an FSM that handles Fire.
        var diary = GameObject.Find("__Services/__HUD/BG/DiaryAnimate").GetComponent<PlayMakerFSM>();
        diary.Fsm.Event("Fire");
    }
}
}
