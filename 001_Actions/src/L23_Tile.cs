/*
 * A sliding tile that shows its highlight only under the pointer, places itself from its grid
 * coordinates at start, and asks the controller to slide it when clicked.
 */
using UnityEngine;

public class L23_Tile : MonoBehaviour {
	public L23_Controller	controller;
	
	public int row;
	public int col;
	
	public int	initRow;
	public int	initCol;
	
	void Start () {
		renderer.enabled = false;
		transform.localPosition = controller.GetPosition(row, col);
	}
	
	void OnMouseEnter () {
		renderer.enabled = true;
	}
	
	void OnMouseExit () {
		renderer.enabled = false;
	}
	
	void OnMouseDown () {
		controller.MoveTile(this);
	}
}
