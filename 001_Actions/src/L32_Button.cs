/*
 * Shows a hover highlight on its own renderer and, on click, hides it and calls the controller.
 * Left calls MoveButton(true), Right calls MoveButton(false), and Enter fires the pistons. The
 * first child's renderer is the pressed image, switched by Push.
 */
using UnityEngine;

public class L32_Button : MonoBehaviour 
{
	public L32_Controller controller;
	public ButtonType type;
	
	private Renderer _push;
	
	private void Start()
	{
		_push = transform.GetChild(0).renderer;
		_push.enabled = false;
		renderer.enabled = false;
	}
	
	private void OnMouseEnter()
	{
		renderer.enabled = true;
	}
	
	public void OnMouseExit()
	{
		renderer.enabled = false;
	}
	
	private void OnMouseDown()
	{
		renderer.enabled = false;
		switch( type )
		{
			case ButtonType.Enter:
				controller.EnterButton();
				break;
			case ButtonType.Left:
				controller.MoveButton( true );
				break;
			case ButtonType.Right:
				controller.MoveButton( false );
				break;
		}
	}

	public void Push( bool pushed )
	{
		_push.enabled = pushed;
	}
	
	public enum ButtonType
	{
		Left, Right, Enter
	}
}
