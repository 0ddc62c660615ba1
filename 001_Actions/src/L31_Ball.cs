/*
 * Grid ball that can carry a tile and a small tile by making them its transform children, so they
 * move with it. SetChildPos copies the ball's row and col onto them after a move, and ClearChild
 * hands them back to the controller's transform.
 */
using UnityEngine;

public class L31_Ball : MonoBehaviour {
	public L31_Controller controller;
	public int row;
	public int col;
	public L31_Tile _child;
	public L31_Tile _smallChild;
	
	Vector3 _initPos;
	int _initCol;
	int _initRow;
	
	void Start () {
		_initPos = transform.localPosition;
		_initRow = row;
		_initCol = col;
	}
	
	public void SetChild (L31_Tile tile, bool isSmall) {
		tile.transform.parent = transform;
		if (isSmall) {
			_smallChild = tile;
		}
		else {
			_child = tile;
		}
	}
	
	public void ClearChild () {
		if (_smallChild) {
			_smallChild.transform.parent = controller.transform;
			_smallChild = null;
		}
		if (_child) {
			_child.transform.parent = controller.transform;
			_child = null;
		}
	}
	
	public void SetChildPos () {
		if (_smallChild) {
			_smallChild.row = row;
			_smallChild.col = col;
		}
		if (_child) {
			_child.row = row;
			_child.col = col;
		}
	}
	
	public void Reset () {
		// Carried tiles are released first so that they are not carried back to the start.
		ClearChild();
		
		transform.localPosition = _initPos;
		row = _initRow;
		col = _initCol;
	}
}
