using UnityEngine;
using System;

/// <summary>
/// Toggles On and Off, visually representing what state it's in.
///</summary>
[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(SpriteSheet))]
public class Toggle : MonoBehaviour {
	
	/// <summary>
	/// Each value's integer is also the sprite sheet frame, so order must match the sheet.
	/// </summary>
	public enum State {
		ToggledOff,
		ToggledOffHover,
		ToggledOn,
		ToggledOnHover,
		Disabled
	}

	public event Handler onToggledOn;

	public event Handler onToggledOff;
	
	public event Handler onMouseEnter;

	public event Handler onMouseExit;

	
	protected SpriteSheet _spriteSheet;
	
	private bool _isMouseOver;
	private bool _isToggledOn;
	private bool _isPressed;
	
	[SerializeField]
	protected State _state;
	
	/// <summary>
	///  Gets or sets the toggles current State.
	/// </summary>
	public State state {
		
		get { return _state; }
		
		// Disabled leaves _isToggledOn unchanged, so OnEnable can restore the last on/off value.
		set {
			_state = value;
			// Needs _spriteSheet, which Awake sets, so setting state before Awake fails.
			_spriteSheet.frame = (int)_state;
			
			if(_state == State.ToggledOff || _state == State.ToggledOffHover) {
				_isToggledOn = false;
			} else if(_state == State.ToggledOn || _state == State.ToggledOnHover) {
				_isToggledOn = true;
			}
		}
	}
	
	///<summary>
	///	Load resources
	///</summary>
	private void Awake() {
		_spriteSheet = GetComponent<SpriteSheet>();
		
		if(_state == State.ToggledOff || _state == State.ToggledOffHover) {
			_isToggledOn = false;
		} else if(_state == State.ToggledOn || _state == State.ToggledOnHover) {
			_isToggledOn = true;
		}
	}
	
	#region UNITY METHODS
	/// <summary>
	/// Sets the sprite to the toggles current state.
	/// </summary>
	private void Start() {
		state = _state;
	}
	#endregion

	#region TOGGLE EVENTS
	public void SetToggledOn() {
		if(_isMouseOver) {
			state = State.ToggledOnHover;
		}
		else {
			state = State.ToggledOn;
		}

		// Fire is called on a possibly empty event, so it must handle having no listeners.
		onToggledOn.Fire(gameObject, EventArgs.Empty);
	}
	
	public void SetToggledOn(GameObject sender, EventArgs e)
	{ SetToggledOn(); }
	
	
	public void SetToggledOff() {
		if(_isMouseOver) {
			state = State.ToggledOffHover;
		}
		else {
			state = State.ToggledOff;
		}

		onToggledOff.Fire(gameObject, EventArgs.Empty);
	}
	
	public void SetToggledOff(GameObject sender, EventArgs e)
	{ SetToggledOff(); }
	
	/// <summary>
	/// Sets the toggle's state to pressed.
	/// </summary>
	protected void OnMouseDown() {		
		// While a tool is held from the inventory the toggle ignores clicks.
		if(enabled && Services.HUD.TabInventory.TakenTool == null) {
			_isPressed = true;
			// Press flips the state at once for feedback; the event fires only on release over the
			// toggle.
			if(state == State.ToggledOnHover) {
				state = State.ToggledOff;
			} else if(state == State.ToggledOffHover) {
				state = State.ToggledOn;
			}
		}
	}
	
	/// <summary>
	/// Sets the toggles state according to the mouseCursor's current position.
	/// </summary>
	protected void OnMouseUp() {
		if(enabled && Services.HUD.TabInventory.TakenTool == null) {
			_isPressed = false;		
			// A release off the toggle leaves the flipped state without firing; OnMouseExit has
			// already reverted it.
			if(!_isMouseOver) return;
			if(state == State.ToggledOn) {
				state = State.ToggledOnHover;
				onToggledOn.Fire(gameObject, EventArgs.Empty);
			} else if(state == State.ToggledOff) {
				state = State.ToggledOffHover;
				onToggledOff.Fire(gameObject, EventArgs.Empty);
			}
		}
	}
	
	/// <summary>
	/// Sets the toggle's hover state.
	/// </summary>
	protected void OnMouseEnter() {
		onMouseEnter.Fire(gameObject, EventArgs.Empty);
		
		_isMouseOver = true;
		if(enabled && Services.HUD.TabInventory.TakenTool == null) {
			// Dragging back in while pressed flips the state again, undoing the revert from
			// OnMouseExit.
			if(_isPressed) {
				if(state == State.ToggledOn) {
					state = State.ToggledOff;
				} else if(state == State.ToggledOff) {
					state = State.ToggledOn;
				}			
			} else {
				if(state == State.ToggledOn) {
					state = State.ToggledOnHover;
				} else if(state == State.ToggledOff) {
					state = State.ToggledOffHover;
				}
			}
		}
		
		
	}
	
	/// <summary>
	/// Clears the toggles hover state.
	/// </summary>
	protected void OnMouseExit() {
		onMouseExit.Fire(gameObject, EventArgs.Empty);
		
		_isMouseOver = false;
		if(enabled && Services.HUD.TabInventory.TakenTool == null) {
			if(state == State.ToggledOnHover) {
				state = State.ToggledOn;
			} else if(state == State.ToggledOffHover) {
				state = State.ToggledOff;
			} else if(_isPressed && state == State.ToggledOff) {
				state = State.ToggledOn;
			} else if(_isPressed && state == State.ToggledOn) {
				state = State.ToggledOff;
			}
		}
	}
	
	/// <summary>
	/// Sets the toggle back to it's original state.
	/// </summary>
	protected void OnEnable() {
		if(_isMouseOver) {
			if(_isToggledOn) {
				state = State.ToggledOnHover;
			} else {
				state = State.ToggledOffHover;
			}
		} else {
			if(_isToggledOn) {
				state = State.ToggledOn;
			} else {
				state = State.ToggledOff;
			}
		}
	}

	protected void OnDisable() {
		// OnDisable also sets state on each disable, but only the sprite frame changes.
		state = State.Disabled;
	}
	
	/// <summary>
	/// Toggle is unresponsive to mouse input.
	/// </summary>
	public void Freeze(GameObject sender, EventArgs e) {
		enabled = false;
		if(_isMouseOver) {
			// Freeze shows the plain frame of the current value under the cursor, leaving
			// _isToggledOn unchanged.
			state = _isToggledOn ? State.ToggledOn : State.ToggledOff;
		}
	}
	
	public void WarmUp(GameObject sender, EventArgs e) {
		enabled = true;
	}
	#endregion
}
