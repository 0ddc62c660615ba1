/*
 * Sets the sprite text of a UIRadioBtn to its localized string at start, then recolors it on
 * pointer input. It uses the over color on hover, release or tap, the active color on press, and
 * the normal color when the pointer moves or is released off the control.
 */
using UnityEngine;

public class TextRadioBtn : MonoBehaviour
{
	private UIRadioBtn _button;
	private SpriteText _label;

	[SerializeField]
	private StringID _textID;

	[SerializeField]
	private Color _normal = Color.white;
	
	[SerializeField]
	private Color _over = Color.yellow;
	
	[SerializeField]
	private Color _active = Color.red;
	
	private void Start()
	{
		_button = GetComponent(typeof(UIRadioBtn)) as UIRadioBtn;
		_button.AddInputDelegate(InputHandler);
		
		_label = _button.spriteText;
		// The label shows the normal color until the first pointer event arrives.
		_label.color = _normal;
		_label.Text = Services.Localizator.GetString(_textID);
	}
	
	private void InputHandler(ref POINTER_INFO ptr)
	{
		switch(ptr.evt)
		{
			case POINTER_INFO.INPUT_EVENT.MOVE: _label.SetColor(_over); break;
			case POINTER_INFO.INPUT_EVENT.MOVE_OFF: _label.SetColor(_normal); break;
			case POINTER_INFO.INPUT_EVENT.PRESS: _label.SetColor(_active); break;
			case POINTER_INFO.INPUT_EVENT.RELEASE: _label.SetColor(_over); break;
			case POINTER_INFO.INPUT_EVENT.TAP: _label.SetColor(_over); break;
			case POINTER_INFO.INPUT_EVENT.RELEASE_OFF: _label.SetColor(_normal); break;
		}
	}
}
