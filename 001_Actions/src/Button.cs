/*
 * Drives a four-state sprite button from Unity mouse callbacks, where the State value doubles as
 * the sprite sheet frame index, so Main, Hover, Active and Disabled show frames 0 to 3. A press
 * sets Active, and a release while still Active fires onClick. Leaving and re-entering while
 * pressed shows Active again through _isPressed. Presses and hovers are ignored while the
 * inventory holds a taken tool. An optional ExTitle child font gets a yellow outline when pressed
 * and a blue one on hover.
 */
using UnityEngine;
using System;

[RequireComponent (typeof (BoxCollider))]
[RequireComponent (typeof (SpriteSheet))]
public class Button : Label
{
	public enum State
	{
		Main,
		Hover,
		Active,
		Disabled
	}
	
	private SpriteSheet _spriteSheet;

	public event Handler onClick;
	public event Handler onMouseEnter;
	public event Handler onMouseExit;

	[SerializeField]
	protected State _state;
	
	[HideInInspector]
	protected bool _isMouseOver;
	
	[HideInInspector]
	protected bool _isPressed;

	private exSpriteFont _font;

	public State state
	{
		get
		{
			return _state;
		}
		set
		{
			_state = value;
			// The enum order is the frame order, so reordering State changes which frame is shown.
			_spriteSheet.frame = (int)_state;
		}
	}

	
	void Awake ()
	{
		_spriteSheet = GetComponent <SpriteSheet>();
		Transform titleTransform = transform.FindChild("ExTitle");
		
		if (titleTransform != null)
		{
			_font = titleTransform.GetComponent<exSpriteFont>();
		}

	}
	
	void Start ()
	{
		// Reapplies the serialized state so the frame matches it once Awake has found the sheet.
		state = _state;
	}

	void OnMouseDown ()
	{
		if (!enabled)
		{
			return;
		}

		if (Services.HUD.TabInventory.TakenTool != null)
		{
			return;
		}

		_isPressed = true;

		state = State.Active;

		if (_font)
		{
			_font.useOutline = true;
			_font.outlineWidth = 0.75f;
			_font.outlineColor = Color.yellow;
		}

	}

	void OnMouseUp ()
	{
		if (!enabled)
		{
			return;
		}

		if (Services.HUD.TabInventory.TakenTool != null)
		{
			return;
		}

		if (_font)
		{
			_font.useOutline = false;
		}

		_isPressed = false;

		// A release only counts as a click if the pointer stayed on the button; OnMouseExit sets
		// Main, which sends a later release to the else branch.
		if (state == State.Active)
		{
			state = State.Hover;

			_isMouseOver = false;

			onClick.Fire (gameObject, EventArgs.Empty);


		}
		else
		{
			state = State.Main;
		}

	}


	void OnMouseEnter ()
	{
		// Enter and exit events fire even when the button is disabled or a tool is held.
		onMouseEnter.Fire (gameObject, EventArgs.Empty);

		_isMouseOver = true;
		
		if (!enabled)
		{
			return;
		}
		
		if (Services.HUD.TabInventory.TakenTool != null)
		{
			return;
		}


		if (_isPressed)
		{
			state = State.Active;
		}
		else
		{
			state = State.Hover;
		}
		
		if (_font)
		{
			_font.useOutline = true;
			_font.outlineWidth = 1.0f;
			_font.outlineColor = Color.blue;
		}
	}

	void OnMouseExit ()
	{
		onMouseExit.Fire (gameObject, EventArgs.Empty);

		_isMouseOver = false;
		
		if (enabled && Services.HUD.TabInventory.TakenTool == null)
		{
			state = State.Main;
		}

		if (_font)
		{
			_font.useOutline = false;
		}
	}
	
	protected void OnEnable ()
	{
		if (_isMouseOver)
		{
			state = State.Hover;
		}
		else
		{
			state = State.Main;
		}
		
		if (_font)
		{
			_font.enabled = true;
		}
	}
	
	protected void OnDisable ()
	{		
		state = State.Disabled;
		
		if (_font)
		{
			_font.enabled = false;
		}
	}
}
