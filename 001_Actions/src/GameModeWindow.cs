/*
 * Dialog for picking a game mode. A tap on Ok fires onOk with the index of the first set radio
 * button, cast to GameMode, and then destroys the window. A tap on Cancel only destroys it.
 */
using UnityEngine;

public class GameModeWindow : MonoBehaviour
{	
	[SerializeField]
	private UIButton _okButton;
	
	[SerializeField]
	private UIButton _cancelButton;
	
	[SerializeField]
	private UIRadioBtn[] _modeButtons;
	
	public event Handler<GameModeArgs> onOk;
	
	private void Start()
	{
		_okButton.AddInputDelegate(OkHandler);
		_cancelButton.AddInputDelegate(CancelHandler);
	}
	
	void OkHandler(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			for (int i = 0; i < _modeButtons.Length; i++)
			{
				if (_modeButtons[i].Value == true)
				{
                    // The button order must match the GameMode values, so index 2 becomes
                    // (GameMode)2.
                    EventExtensions.Fire(onOk, gameObject, new GameModeArgs((GameMode)i));
					
					break;
				}
			}
			
			// The window is destroyed even when no radio button is set, and in that case onOk is
			// never fired.
			Destroy(gameObject);
		}
	}
	
	void CancelHandler(ref POINTER_INFO ptr)
	{
		if ( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP )
		{
			Destroy(gameObject);
		}
	}
}
