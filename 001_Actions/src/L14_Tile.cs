/*
 * A puzzle piece that Start places at its slot position. A click hands the move to the controller,
 * and hovering scales the piece to 1.1. Check hides the renderer when pos equals winPos and
 * returns that match. Reset restores the starting slot.
 */
using UnityEngine;

public class L14_Tile : MonoBehaviour {
	
	public L14_Controller controller;
	
	public int pos;
	public int winPos;
	
	private int _initPos;
	
	private Vector3 _scale = new Vector3(1.1f, 1.1f, 1.0f);
	
	// Use this for initialization
	void Start () {
		_initPos = pos;
		transform.localPosition = UtilsMG.L14_SlotPos(pos);
	}
	
	public bool Check()
	{
		renderer.enabled = (pos != winPos);
		return pos == winPos;
	}
	
	void OnMouseDown () {
		controller.MoveTo(this);
	}
	
	void OnMouseEnter()
	{
		transform.localScale = _scale;
	}
	
	void OnMouseExit()
	{
		transform.localScale = Vector3.one;
	}

	public void Reset()
	{
		pos = _initPos;
		transform.localPosition = UtilsMG.L14_SlotPos (pos);

		Check ();
	}
}
