/*
 * Colors the sprite text label of a UIButton to match pointer input and sets its localized text at
 * start. InputHandler sets the hover, press and release colors. Update runs every frame, so it
 * overrides these with the disabled color while the control is disabled, and it resets the label
 * to the normal color whenever the control reports the NORMAL state.
 */
using UnityEngine;

public class TextButton : MonoBehaviour
{
	private UIButton _button;
	private SpriteText _label;
	
	[SerializeField]	private	StringID _textID;
	
	[SerializeField]
	private Color _normal = Color.white;
	
	[SerializeField]
	private Color _over = Color.yellow;
	
	[SerializeField]
	private Color _active = Color.red;
	
	[SerializeField]
	private Color _disabled = Color.gray;

	private void Start()
	{
		_button = GetComponent(typeof(UIButton)) as UIButton;
		_button.AddInputDelegate(InputHandler);
		
		_label = _button.spriteText;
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

	private void Update()
	{
		if(!_button.controlIsEnabled)
		{
			_label.SetColor(_disabled);
		}
		else if(_button.controlState == UIButton.CONTROL_STATE.NORMAL) {
			_label.SetColor(_normal);
		}
	}
}
