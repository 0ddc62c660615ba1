/*
 * Movable piece that shows on hover, stays visible while selected, hands clicks to the controller,
 * and remembers its starting cell so that Reset snaps it back to that cell's world position.
 */
using UnityEngine;

public class L23_Dice : MonoBehaviour {
	public L23_MgController	controller;
	
	public L23_Cell pos;
	public bool isActive;
	public bool bigDice;
	
	L23_Cell _initPos;
	
	void Start () {
		_initPos = pos;
		
		renderer.enabled = false;
	}
	
	void OnMouseEnter () {
		renderer.enabled = true;
	}
	
	void OnMouseExit () {
		if (!isActive) {
			renderer.enabled = false;
		}
	}
	
	void OnMouseDown () {
		controller.DiceAction(this);
	}
	
	public void Reset () {
		renderer.enabled = false;
		pos = _initPos;
		transform.position = pos.transform.position;
	}
}
