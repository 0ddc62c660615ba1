/*
 * Drives the dice puzzle. Clicking a dice selects it and lights the free neighbouring cells that
 * every involved lever allows; clicking a lit cell turns the levers and slides the dice there. The
 * key dice reaching cells[5] ends the puzzle. Occupancy lives in each cell's isFree and each
 * dice's pos, and changes only when a slide finishes.
 */
using UnityEngine;

public class L23_MgController : MonoBehaviour {
	public L23_Cell[] cells;
	public L23_Dice[] dies;
	public L23_Lever[] levers;
	public L23_Dice key;
	public L23_Cell startCell;
	
	L23_Dice _activeDice = null;
	
	/// <summary>
	/// Every dice's starting cell becomes taken, whatever isFree the cell started with.
	/// </summary>
	void Start () {
		foreach (var d in dies) {
			d.pos.isFree = false;
		}
	}
	
	public void DiceAction (L23_Dice dice) {
		foreach (var c in cells) {
			c.EnableCell(false);
		}
		
		startCell.EnableCell(false);
		
		if (_activeDice) {
			_activeDice.collider.enabled = true;
			_activeDice.renderer.enabled = false;
			_activeDice.isActive = false;
		}
		
		_activeDice = dice;
		_activeDice.isActive = true;
		
		_activeDice.collider.enabled = false;
		_activeDice.renderer.enabled = true;
		
		
		foreach (var c in cells) {
			if ((c.row == dice.pos.row && Mathf.Abs(c.col - dice.pos.col) == 1) ||
				(c.col == dice.pos.col && Mathf.Abs(c.row - dice.pos.row) == 1)
			) {
				if (c.isFree) {
					CellCheck(c);
				}
			}
		}
		
		if (_activeDice.pos == cells[3] && _activeDice.bigDice == true) {
			startCell.EnableCell(true);
		}
	}
	
	void CellCheck (L23_Cell cell) {
		// Each of the four levers votes: -1 means the move does not touch it and lowers the
		// expected total, otherwise its 0 or 1 is added. With two levers untouched and two
		// returning 1, expected is 2 and votes is 2, so the move is allowed.
		var expected = 4;
		var votes = 0;
		var vote = 0;
		
		foreach (var l in levers) {
			vote = l.MoveLever(_activeDice.pos, cell);
			
			if (vote == -1) {
				expected--;
			}
			else {
				votes += vote;
			}
		}
		
		cell.EnableCell(expected == votes);
	}
	
	public void CellAction (L23_Cell cell) {
		// Repeats the vote for this exact cell, because later CellCheck calls left each lever's
		// stored state pointing at another cell, and Move depends on that state.
		var expected = 4;
		var votes = 0;
		var vote = 0;
		
		foreach (var l in levers) {
			vote = l.MoveLever(_activeDice.pos, cell);
			
			if (vote == -1) {
				expected--;
			}
			else {
				votes += vote;
			}
		}
		
		if (expected == votes) {
			foreach (var l in levers) {
				l.Move();
			}
			
			UtilsMG.Block();
			foreach (var c in cells) {
				c.EnableCell(false);
			}
			
			startCell.EnableCell(false);
			
			var pos = cell.transform.localPosition;
			pos.z = -10f;
			StartCoroutine(PlaySound.PlayTestSound("S23_move01"));
			iTween.MoveTo(_activeDice.gameObject,
            	iTween.Hash(
					"position", 	pos,
					"islocal", 		true,
	            	"easetype", 	iTween.EaseType.linear,
	            	"time", 		.5f,
					"oncomplete", 	(System.Action<System.Object>)((x) =>
		            {
						// The old cell is freed and the new one taken only now; the new cell's
						// collider goes off so that a taken cell cannot be chosen as a target.
						_activeDice.pos.isFree = true;
						_activeDice.pos = cell;
						cell.isFree = false;
						cell.collider.enabled = false;
						_activeDice.collider.enabled = true;
						_activeDice.isActive = false;
						UtilsMG.BlockOff();
						WinCheck();
		            })
				)
			);
		}
	}
	
	void WinCheck () {
		// Win when the key dice stands on cells[5]; the key then slides to the same spot
		// FinalState uses, before the skip event fires.
		if (key.pos == cells[5]) {
			UtilsMG.BlockOff();
			iTween.MoveTo(key.gameObject,
            	iTween.Hash("x", 413f, "y", 8f, "z", -2f, "islocal", true, "easetype", iTween.EaseType.linear, "time", .5f,
					"oncomplete", (System.Action<System.Object>)((x) =>
		            {
						PlayMakerFSM fsm = GetComponent<PlayMakerFSM>();
						fsm.Fsm.Event("Global_MGSkip");
            			UtilsMG.BlockOff();
		            })
				)
			);
		}
	}
	
	public void FinalState () {
		key.transform.localPosition = new Vector3(413, 8, -2);
	}
	
	public void FullReset () {
		foreach (var c in cells) {
			c.Reset();
		}
		
		foreach (var l in levers) {
			l.Reset();
		}
		
		foreach (var d in dies) {
			d.Reset();
			d.collider.enabled = true;
			d.isActive = false;
		}
		
		// Runs after the cell resets, so dice cells end up taken again even when a cell's saved
		// isFree was true.
		Start();
		
		_activeDice = null;
		
		key.Reset();
		key.collider.enabled = true;
	}
}
