/*
 * A sliding block; one static selectedBlock is shared by all blocks. Clicking a block removes the
 * previous selection's highlight and restores its collider. It then disables its own collider,
 * keeps its highlight on and asks the controller to light the cells it can move to. cell1 and
 * cell2 are the cells it covers, and the controller rewrites them on each move.
 */
using UnityEngine;

public class L19_Block : MonoBehaviour {

	public L19_Controller controller;
	
	private static L19_Block selectedBlock = null;
	
	public L19_Cell cell1;
	public L19_Cell cell2;
	
	private L19_Cell _initCell1;
	private L19_Cell _initCell2;
	
	private Vector3 _initPos;
	
	public BlockType type;
	
	public enum BlockType {Single, DoubleVert, DoubleHor}

	void Start () {
		renderer.enabled = false;
		_initCell1 = cell1;
		_initCell2 = cell2;
		_initPos = transform.localPosition;
	}
	
	void Update () {
		
	}
	
	void OnMouseEnter() {
		renderer.enabled = true;
	}
	
	void OnMouseExit() {
		// The selected block keeps its highlight when the cursor leaves.
		if (!Equals(selectedBlock))
			renderer.enabled = false;
	}
	
	void OnMouseDown() {
		if (selectedBlock){
			selectedBlock.renderer.enabled = false;
			selectedBlock.collider.enabled = true;
		}
		selectedBlock = this;
		collider.enabled = false;
		renderer.enabled = true;
		controller.EnableCells(cell1.row, cell1.col, type);
	}
	
	public static L19_Block GetSelected() {
		return selectedBlock;
	}
	
	public static void ResetSelected() {
		if (selectedBlock){
			selectedBlock.renderer.enabled = false;
			selectedBlock.collider.enabled = true;
		}
		selectedBlock = null;
	}
	public void Reset()
	{
		cell1 = _initCell1;
		cell2 = _initCell2;
		transform.localPosition = _initPos;
		renderer.enabled = false;
	}
}
