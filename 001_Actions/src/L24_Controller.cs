/*
 * Runs a path-drawing puzzle with four colours, each joining two bases through a chain of linked
 * tiles. Picking a base drops unfinished paths and opens its unpainted linked tiles. Each clicked
 * tile is painted and recorded in that colour's list, and only its own unpainted neighbours stay
 * clickable, so a path grows from its last tile. Reaching a target tile finishes the colour;
 * ResetTiles then redraws finished paths and locks their bases, and when all four colours are done
 * the PlayMaker skip event fires.
 */
using UnityEngine;
using System.Collections.Generic;

public class L24_Controller : MonoBehaviour {
	/// <summary>
	/// Indexed in colour pairs following BaseType: blue 0 and 1, green 2 and 3, red 4 and 5, yellow
	/// 6 and 7.
	/// </summary>
	public 		L24_Base[]			bases;
	public 		L24_Tile[]			tiles;
				L24_Base			_activeBase;
				bool				_blueWin 	= false;
				bool				_greenWin 	= false;
				bool				_redWin 	= false;
				bool				_yellowWin 	= false;
	/// <summary>
	/// Tiles painted for each colour since its last clear; the list is kept only once the colour is
	/// done.
	/// </summary>
	List<		L24_Tile>			_bluePath	= new List<L24_Tile>();
	List<		L24_Tile>			_greenPath	= new List<L24_Tile>();	
	List<		L24_Tile>			_redPath	= new List<L24_Tile>();
	List<		L24_Tile>			_yellowPath	= new List<L24_Tile>();
	
	void Start () {
		foreach (var t in tiles) {
			t.collider.enabled = false;
		}
	}
	
	public void BaseAction (L24_Base picked) {
		// Passing false wipes unfinished paths and repaints finished ones but keeps _activeBase,
		// so the previous base can be unlocked below.
		ResetTiles(false);
		
		if (_activeBase) {
			_activeBase.collider.enabled = true;
			_activeBase.isActive = false;
			_activeBase.active.enabled = false;
		}
		
		_activeBase = picked;
		_activeBase.isActive = true;
		
		_activeBase.collider.enabled = false;
		
		// Tiles already painted by any path stay closed.
		foreach (var t in picked.linkTiles) {
			if (!t.isActive) {
				t.collider.enabled = true;
			}
		}
	}
	
	public void TileAction (L24_Tile tile) {
		// Painted tiles count as taken: SetTiles and BaseAction never reopen a tile with isActive
		// set.
		tile.isActive = true;
		tile.collider.enabled = false;
		
		tile.sprite.color = _activeBase.color;
		
		if (_activeBase.baseType == L24_Base.BaseType.Blue1) {
			StartCoroutine(PlaySound.PlayTestSound("S24_cube02"));
			_bluePath.Add(tile);
			SetTiles(tile);
			
			// Target tiles differ per base. Reaching one finishes the colour, and ResetTiles with
			// its default true clears the selection, so BaseAction will not re-enable this base
			// later.
			if (tile == tiles[9] || tile == tiles[11]) {
				_blueWin = true;
				ResetTiles();
			}
		}
		else if (_activeBase.baseType == L24_Base.BaseType.Blue2) {
			StartCoroutine(PlaySound.PlayTestSound("S24_cube02"));
			_bluePath.Add(tile);
			SetTiles(tile);
			
			if (tile == tiles[1] || tile == tiles[3]) {
				_blueWin = true;
				ResetTiles();
			}
		}
		else if (_activeBase.baseType == L24_Base.BaseType.Green1) {
			StartCoroutine(PlaySound.PlayTestSound("S24_cube02"));
			_greenPath.Add(tile);
			SetTiles(tile);
			
			if (tile == tiles[13] || tile == tiles[15] || tile == tiles[16] || tile == tiles[17]) {
				_greenWin = true;
				ResetTiles();
			}
		}
		else if (_activeBase.baseType == L24_Base.BaseType.Green2) {
			StartCoroutine(PlaySound.PlayTestSound("S24_cube02"));
			_greenPath.Add(tile);
			SetTiles(tile);
			
			if (tile == tiles[2] || tile == tiles[12]) {
				_greenWin = true;
				ResetTiles();
			}
		}
		else if (_activeBase.baseType == L24_Base.BaseType.Red1) {
			StartCoroutine(PlaySound.PlayTestSound("S24_cube02"));
			_redPath.Add(tile);
			SetTiles(tile);
			
			if (tile == tiles[15] || tile == tiles[17]) {
				_redWin = true;
				ResetTiles();
			}
		}
		else if (_activeBase.baseType == L24_Base.BaseType.Red2) {
			StartCoroutine(PlaySound.PlayTestSound("S24_cube02"));
			_redPath.Add(tile);
			SetTiles(tile);
			
			if (tile == tiles[1] || tile == tiles[2] || tile == tiles[3]) {
				_redWin = true;
				ResetTiles();
			}
		}
		else if (_activeBase.baseType == L24_Base.BaseType.Yellow1) {
			StartCoroutine(PlaySound.PlayTestSound("S24_cube02"));
			_yellowPath.Add(tile);
			SetTiles(tile);
			
			if (tile == tiles[6] || tile == tiles[9] || tile == tiles[12]) {
				_yellowWin = true;
				ResetTiles();
			}
		}
		else if (_activeBase.baseType == L24_Base.BaseType.Yellow2) {
			StartCoroutine(PlaySound.PlayTestSound("S24_cube02"));
			_yellowPath.Add(tile);
			SetTiles(tile);
			
			if (tile == tiles[4] || tile == tiles[13]) {
				_yellowWin = true;
				ResetTiles();
			}
		}
	}

	public L24_Base GetActiveBase () {
		return _activeBase;
	}
	
	/// <summary>
	/// Clears every tile, then repaints the paths of finished colours; unfinished paths are
	/// dropped. With clearSelection true the selection is cleared once any colour is finished.
	/// </summary>
	public void ResetTiles (bool clearSelection = true) {
		foreach (var t in tiles) {
			t.collider.enabled = false;
			t.sprite.color = Color.white;
			t.isActive = false;
		}
		
		if (_blueWin) {
			// Both blue bases lose their colliders and keep the highlight, so a finished colour
			// cannot be picked again.
			bases[0].collider.enabled = false;
			bases[0].active.enabled = true;
			
			bases[1].collider.enabled = false;
			bases[1].active.enabled = true;
			
			if (clearSelection) {
				_activeBase = null;
			}
			
			foreach (var p in _bluePath) {
				p.collider.enabled = false;
				p.sprite.color = bases[0].color;
				p.isActive = true;
			}
		}
		else {
			_bluePath.Clear();
		}
		
		if (_greenWin) {
			bases[2].collider.enabled = false;
			bases[2].active.enabled = true;
			
			bases[3].collider.enabled = false;
			bases[3].active.enabled = true;
			
			if (clearSelection) {
				_activeBase = null;
			}
			
			foreach (var p in _greenPath) {
				p.collider.enabled = false;
				p.sprite.color = bases[2].color;
				p.isActive = true;
			}
		}
		else {
			_greenPath.Clear();
		}
		
		if (_redWin) {
			bases[4].collider.enabled = false;
			bases[4].active.enabled = true;
			
			bases[5].collider.enabled = false;
			bases[5].active.enabled = true;
			
			if (clearSelection) {
				_activeBase = null;
			}
			
			foreach (var p in _redPath) {
				p.collider.enabled = false;
				p.sprite.color = bases[4].color;
				p.isActive = true;
			}
		}
		else {
			_redPath.Clear();
		}
		
		if (_yellowWin) {
			bases[6].collider.enabled = false;
			bases[6].active.enabled = true;
			
			bases[7].collider.enabled = false;
			bases[7].active.enabled = true;
			
			if (clearSelection) {
				_activeBase = null;
			}
			
			foreach (var p in _yellowPath) {
				p.collider.enabled = false;
				p.sprite.color = bases[7].color;
				p.isActive = true;
			}
		}
		else {
			_yellowPath.Clear();
		}
		
		// Runs on every call, including each base pick, so the check sound plays each time.
		WinCheck();
	}
	
	void SetTiles (L24_Tile tile) {
		// Only neighbours of the newest tile stay open, which forces each path to be drawn as one
		// unbroken chain.
		foreach (var t in tiles) {
			t.collider.enabled = false;
		}
		
		foreach (var t in tile.linkTiles) {
			if (!t.isActive) {
				t.collider.enabled = true;
			}
		}
	}
	
	public void FullReset () {
		_blueWin = false;
		_greenWin = false;
		_redWin = false;
		_yellowWin = false;
		
		// With every flag false, all path lists are cleared and every tile turns white; the loop
		// below then unlocks all bases.
		ResetTiles();
		
		foreach (var b in bases) {
			b.collider.enabled = true;
			b.active.enabled = false;
			b.isActive = false;
		}
	}

	public void WinCheck () {
		StartCoroutine(PlaySound.PlayTestSound("S24_cube03"));
		
		if (_blueWin && _greenWin && _redWin && _yellowWin) {
			PlayMakerFSM fsm = GetComponent<PlayMakerFSM>();
			fsm.Fsm.Event("Global_MGSkip");
		}
	}
}
