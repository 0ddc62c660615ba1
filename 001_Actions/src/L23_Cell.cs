/*
 * Board cell for the dice-and-lever puzzle. It stays hidden and unclickable until the controller
 * enables it as a legal target, brightens under the pointer, and passes clicks to the controller,
 * which tracks occupancy through isFree.
 */
using UnityEngine;

public class L23_Cell : MonoBehaviour {
	public L23_MgController	controller;
	
	public int row;
	public int col;
	public bool isFree;
	
	bool _initFree;
	
	exSprite _sprite;
	
	void Start () {
		collider.enabled = false;
		
		// This is the snapshot that Reset restores; the controller's FullReset then marks dice
		// cells taken again.
		_initFree = isFree;
		_sprite = gameObject.GetComponent<exSprite>();
		var color = _sprite.color;
		color.a = 0;
		_sprite.color = color;
	}
	
	void OnMouseOver () {
		var color = _sprite.color;
		color.a = .8f;
		_sprite.color = color;
	}
	
	void OnMouseExit () {
		var color = _sprite.color;
		color.a = .4f;
		_sprite.color = color;
	}
	
	void OnMouseDown () {
		controller.CellAction(this);
	}
	
	public void Reset () {
		isFree = _initFree;
		
		EnableCell(false);
	}
	
	public void EnableCell (bool enable) {
		collider.enabled = enable;
       
		var color = _sprite.color;
		if (enable) {
			color.a = .4f;
		}
		else {
			color.a = 0f;
		}
		_sprite.color = color;
	}
}
