/*
 * Turnstile lever that sits among four cells and can veto or join a dice move between two of them.
 * MoveLever inspects the move, stores in _canMove and _dir whether and which way to turn, and
 * returns a vote. Move then acts on that stored state, so it must follow a MoveLever call for the
 * same move.
 */
using UnityEngine;

public class L23_Lever : MonoBehaviour {
	public L23_Cell[] cells;
	
	public int pos;
	
	bool _canMove = true;
	bool _dir;
	
	int _initPos;
	Quaternion _initRotation;
	
	void Start () {
		_initPos = pos;
		_initRotation = transform.rotation;
	}
	
	/// <summary>
	/// Returns 1 if the lever permits the move (turning only if _canMove stays true), 0 if both
	/// cells are its own but its arm blocks, and -1 otherwise. For example, moving 0 to 1 with pos
	/// 0 and cells[3] free turns it forward; with cells[3] taken it falls through to 0; with pos 1
	/// or 2 it allows the move without turning.
	/// </summary>
	public int	MoveLever (L23_Cell fromCell, L23_Cell toCell) {
		_canMove = true;
		
		if (fromCell == cells[0] && toCell == cells[1]) {
			if ((pos == 0 && cells[3].isFree) || pos == 3) {
				_dir = true;
				return 1;
			}
			else if (pos != 0) {
				_canMove = false;
				return 1;
			}
		}
		
		if (fromCell == cells[0] && toCell == cells[2]) {
			if ((pos == 2 && cells[3].isFree) || pos == 3) {
				_dir = false;
				return 1;
			}
			else if (pos != 2) {
				_canMove = false;
				return 1;
			}
		}
		
		if (fromCell == cells[1] && toCell == cells[3]) {
			if ((pos == 1 && cells[2].isFree) || pos == 0) {
				_dir = true;
				return 1;
			}
			else if (pos != 1) {
				_canMove = false;
				return 1;
			}
		}
		
		if (fromCell == cells[1] && toCell == cells[0]) {
			if ((pos == 3 && cells[2].isFree) || pos == 0) {
				_dir = false;
				return 1;
			}
			else if (pos != 3) {
				_canMove = false;
				return 1;
			}
		}
		
		if (fromCell == cells[2] && toCell == cells[0]) {
			if ((pos == 3 && cells[1].isFree) || pos == 2) {
				_dir = true;
				return 1;
			}
			else if (pos != 3) {
				_canMove = false;
				return 1;
			}
		}
		
		if (fromCell == cells[2] && toCell == cells[3]) {
			if ((pos == 1 && cells[1].isFree) || pos == 2) {
				_dir = false;
				return 1;
			}
			else if (pos != 1) {
				_canMove = false;
				return 1;
			}
		}
		
		if (fromCell == cells[3] && toCell == cells[2]) {
			if ((pos == 2 && cells[0].isFree) || pos == 1) {
				_dir = true;
				return 1;
			}
			else if (pos != 2) {
				_canMove = false;
				return 1;
			}
		}
		
		if (fromCell == cells[3] && toCell == cells[1]) {
			if ((pos == 0 && cells[0].isFree) || pos == 1) {
				_dir = false;
				return 1;
			}
			else if (pos != 0) {
				_canMove = false;
				return 1;
			}
		}
		
		// Reached only when no branch above returned; counts how many of the two cells belong to
		// this lever.
		var touched = 0;
		foreach (var c in cells) {
			if (c == fromCell || c == toCell) {
				touched++;
			}
		}
		
		if (touched == 2) {
			_canMove = false;
			return 0;
		}
		
		_canMove = false;
		return -1;
	}
	
	public void Move () {
		if (!_canMove) {
			return;
		}
		
		if (_dir) {
			pos++;
		}
		else {
			pos--;
		}
		
		var rotAng = (_dir ? -1 : 1) * 90f;
		
		// Keeps pos in 0 to 3: forward from 3 wraps to 0, and back from 0 wraps to 3.
		if (pos == 4) {
			pos = 0;
		}
		if (pos == -1) {
			pos = 3;	
		}
		
		StartCoroutine(PlaySound.PlayTestSound("S23_turnstile01"));
		
		UtilsMG.Block();
		
		iTween.RotateAdd(this.gameObject,
			iTween.Hash("x", 0f, "y", 0f, "z", rotAng, "easetype", iTween.EaseType.linear, "time", .5f,
				"oncomplete", (System.Action<System.Object>)((x) =>
	            {
					UtilsMG.BlockOff();
	            })
			)
		);
	}
	
	public void Reset () {
		pos = _initPos;
		transform.rotation = _initRotation;
	}
}
