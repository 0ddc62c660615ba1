/*
 * Runs a sliding-block puzzle on a 4-row, 5-column grid built from the 20 cells. A 2x2 wheel and
 * the blocks occupy cells, and ResetCells recomputes isFree from them before moves are offered or
 * after they are made. Selecting a block lights the cells it may enter, and clicking one of them
 * moves the block there. Clicking the wheel slides it one step into free space; once its top-left
 * cell is at row 1, column 3, a click sends Global_MGSkip.
 */
using UnityEngine;
using System.Collections.Generic;

public class L19_Controller : MonoBehaviour {

	private L19_Cell[,] _cells;

	private List <L19_Cell> _freeCells = new List<L19_Cell>();

	/// <summary>
	/// These are the four cells under the wheel. Index 0 is the top-left cell, which MoveWheel uses
	/// as the wheel's position.
	/// </summary>
	private L19_Cell[] _wheelCells;
	
	private int _wheelPos = 4;

	public L19_Cell[] cell;
	public L19_Block[] block;
	
	public GameObject wheel;
	
	private Vector3 _initWheelPos;
	
	public L19_Cell GetCell(int row, int col) {
		return _cells[row, col];
	}
	void Start () {
		_initWheelPos = wheel.transform.localPosition;
		// The grid is filled row-major, so cell[i] lands at row i / 5, column i % 5. For example,
		// cell[7] is [1, 2].
		_cells = new L19_Cell[,]{{cell[0],cell[1],cell[2],cell[3],cell[4]},{cell[5],cell[6],cell[7],cell[8],cell[9]},{cell[10],cell[11],cell[12],cell[13],cell[14]},{cell[15],cell[16],cell[17],cell[18],cell[19]}};
		_wheelCells = new L19_Cell[]{_cells[1,0], _cells[1,1], _cells[2,0], _cells[2,1]};
		ResetCells();
	}
	
	/// <summary>
	/// Rebuilds occupancy from scratch. All cells are marked free, then each block's cell1 is
	/// marked taken (and cell2 too, unless the block is Single), then the wheel cells are marked
	/// taken.
	/// </summary>
	private void ResetCells() {
		foreach (L19_Cell gridCell in cell)
			gridCell.isFree = true;
		
		foreach (L19_Cell gridCell in cell)
			foreach (L19_Block slidingBlock in block){
				if (slidingBlock.type == L19_Block.BlockType.Single){
					if (gridCell.Equals(slidingBlock.cell1))
						gridCell.isFree = false;
				}
				else{
					if (gridCell.Equals(slidingBlock.cell1) || gridCell.Equals(slidingBlock.cell2))
						gridCell.isFree = false;
				}
						
			}
		foreach (L19_Cell wheelCell in _wheelCells)
			wheelCell.isFree = false;
		

	}
	
	/// <summary>
	/// Lights the cells that a block at (row, col) can move into, and a double block needs both
	/// entering cells free. A horizontal block looks at col + 2 on its right and at cell pairs
	/// above and below. For example, a horizontal block on [2,1]-[2,2] can go to [2,3] or [2,0]. It
	/// can go up if [1,1] and [1,2] are free, or down if [3,1] and [3,2] are free.
	/// </summary>
	public void EnableCells(int row, int col, L19_Block.BlockType type) {
		int isVer = 0;
		int isHor = 0;
		foreach (L19_Cell gridCell in cell) 
			gridCell.Enable(false);
		ResetCells();
		if (type == L19_Block.BlockType.DoubleHor)
			isHor = 1;
		if (type == L19_Block.BlockType.DoubleVert)
			isVer = 1;
		if (col != 4 - isHor)
			_cells[row, col + 1 + isHor].SetCell(_cells[row, col + 1 + isHor].isFree &&
				(isVer == 1 ? (_cells[row + 1, col + 1].isFree):true));
		if (col != 0)
			_cells[row, col -1].SetCell(_cells[row, col -1].isFree &&
				(isVer == 1 ? (_cells[row + 1, col -1].isFree):true));
		if (row != 3 - isVer)
			_cells[row + 1 + isVer, col].SetCell(_cells[row + 1 + isVer, col].isFree &&
				(isHor == 1 ? (_cells[row+1, col + 1].isFree):true));
		if (row != 0)
			_cells[row - 1, col].SetCell(_cells[row - 1, col].isFree &&
				(isHor == 1 ? (_cells[row - 1, col + 1].isFree):true));
		// For a double block, each target lit above or below (horizontal) or beside (vertical)
		// also gets its partner cell lit. This lets either half of the destination be clicked, and
		// the partner's freeness was already checked.
		foreach (L19_Cell gridCell in cell){
			if (gridCell.collider.enabled){
				if (isVer == 1 && gridCell.row == L19_Block.GetSelected().cell1.row){
					_cells[gridCell.row + 1, gridCell.col].SetCell(true);
				}
				if(isHor == 1 && gridCell.col == L19_Block.GetSelected().cell1.col){
					_cells[gridCell.row,gridCell.col + 1].SetCell(true);
				}
			}
		}
	}
	
	/// <summary>
	/// Turns the clicked cell into the block's new cell1 and cell2. The block is tweened to cell1's
	/// position, because it is placed by its top or left half. For example, a horizontal block on
	/// [2,1]-[2,2] clicked at [2,3] becomes [2,2]-[2,3] and moves to [2,2].
	/// </summary>
	public void MoveBlock(int row, int col) {
		StartCoroutine(PlaySound.PlayTestSound("S19_stone01"));
		Vector3 destination = _cells[row,col].transform.localPosition;
		L19_Block selected = L19_Block.GetSelected();
		L19_Cell clicked = _cells[row,col];
		if (selected.type == L19_Block.BlockType.DoubleHor){
			if (selected.cell1.row != row && selected.cell1.col == col){
				selected.cell1 = _cells[row, col];
				selected.cell2 = _cells[row, col +1];
			}
			else if(selected.cell1.col < col && selected.cell1.row == row){
				destination = _cells[row, col-1].transform.localPosition;
				selected.cell1 = _cells[row, col-1];
				selected.cell2 = clicked;
			}
			else if(selected.cell1.col > col){
				selected.cell2 = _cells[row, col + 1];
				selected.cell1 = clicked;
			}
			else if(selected.cell1.col != col && selected.cell1.row != row){
				// A click on the partner cell EnableCells lights becomes the right half of the block.
				destination = _cells[row, col - 1].transform.localPosition;
				selected.cell1 = _cells[row, col - 1];
				selected.cell2 = clicked;
			}
		}
		if (selected.type == L19_Block.BlockType.DoubleVert){
			if (selected.cell1.col != col && selected.cell1.row == row){
				selected.cell1 = _cells[row, col];
				selected.cell2 = _cells[row + 1, col];
			}
			else if(selected.cell1.row < row && selected.cell1.col == col){
				destination = _cells[row-1, col].transform.localPosition;
				selected.cell1 = _cells[row-1, col];
				selected.cell2 = clicked;
			}
			else if(selected.cell1.row > row  && selected.cell1.col == col){
				selected.cell2 = _cells[row + 1, col];
				selected.cell1 = clicked;
			}
			else if(selected.cell1.col != col && selected.cell1.row != row){
				destination = _cells[row-1, col].transform.localPosition;
				selected.cell1 = _cells[row-1, col];
				selected.cell2 = clicked;
			}
		}
		if (selected.type == L19_Block.BlockType.Single)
			selected.cell1 = clicked;
		destination.z = -15f;
		UtilsMG.Block();
		// Highlights are cleared and occupancy is recomputed from the new cells at once, before
		// the tween ends; the selection is cleared only when the tween completes.
		foreach (L19_Cell gridCell in cell) 
			gridCell.Enable(false);
		ResetCells();
		iTween.MoveTo(selected.gameObject, iTween.Hash("position", destination, "islocal", true,
			"easetype", iTween.EaseType.linear, "time", 0.5f, "oncomplete", (System.Action<object>)((x) => {
				UtilsMG.BlockOff();
				L19_Block.ResetSelected();
			})));
	}
	
	/// <summary>
	/// Tries right, up, down, then left, and takes only the first direction whose two entering
	/// cells are free. The isFree flags are updated directly, and SetWheels keeps _wheelCells in
	/// step so a later ResetCells gives the same result.
	/// </summary>
	public void MoveWheel() {
		float moveWidth = 142f;
		float moveHeight = 140f;
		int wheelRow = _wheelCells[0].row;
		int wheelCol = _wheelCells[0].col;
		
		// With its top-left cell at [1,3], the wheel covers columns 3 and 4. It moves 142 * 2 - 39
		// = 245 units right, and the event is sent without updating the grid.
		if (wheelRow == 1 && wheelCol == 3){
			Move((moveWidth) * 2 - 39, 0f);
			PlayMakerFSM fsm = GetComponent<PlayMakerFSM>();
			fsm.Fsm.Event("Global_MGSkip");
			return;
		}
		
		if (wheelCol < 3 && _cells[wheelRow, wheelCol+2].isFree && _cells[wheelRow+1, wheelCol+2].isFree){
			// For example, from [1,0] with [1,2] and [2,2] free, the wheel moves 142 right and its
			// top-left cell becomes [1,1]. Column 0 is freed and column 2 is taken.
			Move(moveWidth, 0f);
			SetWheels(wheelRow, wheelCol+1);
			_cells[wheelRow,wheelCol].isFree =_cells[wheelRow+1,wheelCol].isFree = true;
			_cells[wheelRow,wheelCol+2].isFree = _cells[wheelRow+1,wheelCol+2].isFree = false;
		}
		else if (wheelRow > 0 && _cells[wheelRow-1,wheelCol].isFree && _cells[wheelRow-1,wheelCol+1].isFree){
			Move(0f, moveHeight);
			SetWheels(wheelRow-1, wheelCol);
			_cells[wheelRow + 1,wheelCol].isFree =_cells[wheelRow+1,wheelCol+1].isFree = true;
			// Moving up frees the old bottom row; row wheelRow is still taken by the wheel.
			_cells[wheelRow-1,wheelCol].isFree = _cells[wheelRow-1,wheelCol+1].isFree = false;
		}
		else if(wheelRow < 2 && _cells[wheelRow+2,wheelCol].isFree && _cells[wheelRow+2,wheelCol+1].isFree){
			Move(0f, - moveHeight);
			SetWheels(wheelRow+1, wheelCol);
			_cells[wheelRow,wheelCol].isFree =_cells[wheelRow,wheelCol+1].isFree = true;
			_cells[wheelRow+2,wheelCol].isFree = _cells[wheelRow+2,wheelCol+1].isFree = false;
		}
		else if(wheelCol > 0 && _cells[wheelRow,wheelCol-1].isFree && _cells[wheelRow+1,wheelCol-1].isFree){
			Move(-moveWidth, 0f);
			SetWheels(wheelRow, wheelCol-1);
			_cells[wheelRow, wheelCol+1].isFree = _cells[wheelRow + 1,wheelCol+1].isFree = true;
			_cells[wheelRow,wheelCol-1].isFree = _cells[wheelRow+1,wheelCol-1].isFree = false;
		}
	}
	
	/// <summary>
	/// Keeps the wheel cells in the order top-left, top-right, bottom-left, bottom-right; row + 1
	/// and col + 1 must stay inside the grid.
	/// </summary>
	private void SetWheels(int row, int col) {
		_wheelCells[0] = _cells[row, col];
		_wheelCells[1] = _cells[row, col+1];
		_wheelCells[2] = _cells[row + 1, col];
		_wheelCells[3] = _cells[row + 1, col+1];
	}
	
	/// <summary>
	/// The offsets are added to the wheel's local position as it is at call time, and z is kept.
	/// </summary>
	public void Move(float moveX, float moveY) {
		StartCoroutine(PlaySound.PlayTestSound("S19_stone01"));
		UtilsMG.Block();
		iTween.MoveTo(wheel, iTween.Hash ("x", moveX + wheel.transform.localPosition.x, "y", moveY + wheel.transform.localPosition.y, "z", wheel.transform.localPosition.z, 
			"islocal", true, "easetype", iTween.EaseType.linear, "time", 0.5f, "oncomplete", (System.Action<object>)((x) => {
				UtilsMG.BlockOff();
			})));
	}
	/// <summary>
	/// Each cell's Reset marks it free, so ResetCells must run afterwards to mark the blocks and
	/// the restored wheel cells as taken again.
	/// </summary>
	public void FullReset()
	{
		wheel.transform.localPosition = _initWheelPos;
		_wheelCells = new L19_Cell[]{_cells[1,0], _cells[1,1], _cells[2,0], _cells[2,1]};
		foreach(var item in block)
		{
			item.Reset();
		}
		
		foreach(var item in cell)
		{
			item.Reset();
		}
		ResetCells();
		L19_Block.ResetSelected();
	}
}
