/*
 * On state entry, sets the TextMesh text on the target object. The text comes from the localized
 * string numbered _stringId, or from _value when that id is 0.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace Actions {
	[ActionCategory("GameLogic")]
	[Tooltip("Set text for textMesh")]
	public class SetTextMeshValue : FsmStateAction
	{
		public FsmOwnerDefault _gameObject;	
		public FsmString _value;
		public FsmInt _stringId = 0;	
		public FsmInt _strLength = 0;	
		
		public override void Reset()
		{
			_value = null;
		}
		
		// Code that runs on entering the state.
		public override void OnEnter()
		{
			GameObject go = Fsm.GetOwnerDefaultTarget(_gameObject);
			TextMesh textMesh = go.GetComponent<TextMesh>();
			if (textMesh != null){
				if (_stringId.Value != 0){
					string text = Services.Localizator.GetString(_stringId.Value);
					// A positive _strLength wraps the localized text through StringUtil.WordWrap;
					// 0 or less leaves it unwrapped.
					if (_strLength.Value > 0)
						textMesh.text = StringUtil.WordWrap(text,_strLength.Value);
					else
					    textMesh.text = text;
				}else
					textMesh.text = _value.Value;				
				// Finish runs only when a TextMesh was found; otherwise the action stays active.
				Finish();
			}
		}
	}
}
