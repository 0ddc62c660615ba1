/*
 * Plays one of two animations on the target depending on _flag. Only the true case raises
 * onTextChange with _text, and Success comes a frame later.
 */
using System.Collections;
using UnityEngine;

public class ShowPlases : LogicAction
{
	[SerializeField]
	private GameObject _target;
	[SerializeField]
	private bool _flag = true;
	[SerializeField]
	private string _text = string.Empty;
	
	public static event Handler<PlashesEventArgs> onTextChange;
	
	public override IEnumerator Tick()
	{
		if (_flag)
		{
			_target.animation.Play("msgPlashes");
			onTextChange.Fire(gameObject, new PlashesEventArgs(_text));
		}
		else
		{
			_target.animation.Play("msgPlashes1");
		}
		
		yield return null;
		state = ActionState.Success;
	}
}

/// <summary>
/// Carries the text handed to onTextChange listeners.
/// </summary>
public class PlashesEventArgs : System.EventArgs
{
	public string text = string.Empty;
	
	public PlashesEventArgs(string text)
	{
		this.text = text;
	}
}
