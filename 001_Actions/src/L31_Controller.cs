/*
 * Runs a sliding puzzle on a 3x3 grid of local positions plus an exit cell, column 3, to the right
 * of the bottom-right cell. A button press computes the ball's target. CellAction then picks which
 * tile in the ball's current cell moves with it, and CheckNewCell decides whether the move is
 * allowed. If it is, the ball's row and col are updated first, input is blocked, and the ball is
 * tweened; WinCheck runs when the tween completes. The puzzle is won when the ball and tiles 2 and
 * 3 are all in column 3.
 */
using UnityEngine;
using System;

public class L31_Controller : MonoBehaviour 
{
	public L31_Ball _ball;
	public L31_Tile[] _tiles;
	
	private Vector3[,] _cells;
	private Vector3 _winCell = new Vector3( 199,-170,0 );
	
	private void Start()
	{
		_cells = new Vector3[,] 
		{
			{ new Vector3( -292,162,0), new Vector3( -130,162,0), new Vector3( 35,162,0) },
			{ new Vector3( -292,  -5,0), new Vector3( -130,  -5,0), new Vector3( 35,  -5,0) },
			{ new Vector3( -292,-170,0), new Vector3( -130,-170,0), new Vector3( 35,-170,0) }
		};
	}
	
	public void ButtonPress( L31_Button button )
	{
		Vector3 target;
		// The target defaults to the ball's current cell, so a direction that cannot move leaves
		// the ball in place.
		if ( _ball.col != 3 )
			target = _cells[ _ball.row, _ball.col ];
		else
			target = _winCell;

		int row = _ball.row;
		int col = _ball.col;
		
		switch( button.type )
		{
			case L31_Button.ButtonType.Up:
				if( _ball.row > 0 && _ball.col != 3 )
					target = _cells[ row -= 1, _ball.col ];
				break;
			
			case L31_Button.ButtonType.Down:
				if( _ball.row < 2 && _ball.col != 3 )
					target = _cells[ row += 1, _ball.col ];
				break;
			
			case L31_Button.ButtonType.Left:
				if( _ball.col > 0 )
					target = _cells[ _ball.row, col -= 1 ];	
				break;

			case L31_Button.ButtonType.Right:
				if( _ball.col < 2 && _ball.col != 3 ) {
					target = _cells[ _ball.row, col += 1 ];
				} else {
					// The exit is reached only by pressing Right from row 2, col 2, which sets col
					// to 3 and targets _winCell.
					if ( _ball.col == 2 && _ball.row == 2 ) {
						col = 3;
						target = _winCell;
					}
				}
				break;
		}

		Debug.Log( "row = " + row + "col = " + col );
		// This runs while the ball's row and col still hold its current cell.
		CellAction( row, col );

		// A rejected move returns before position, sound or input blocking change.
		if( ! CheckNewCell( row, col ) )
			return;

		_ball.row = row;
		_ball.col = col;

		// Input stays blocked until oncomplete calls BlockOff, so a second press cannot start
		// mid-move.
		UtilsMG.Block();

		StartCoroutine( PlaySound.PlayTestSound( "S31_ball01" ) );
		button.Push( false );
		iTween.MoveTo( _ball.gameObject, iTween.Hash("position", target, "islocal", true, "easetype", iTween.EaseType.linear, "time", 0.5f,
		   "oncomplete", (Action<System.Object>)delegate( System.Object x ){ button.Push( true ); _ball.SetChildPos(); UtilsMG.BlockOff();
			WinCheck(); } ));

	}
	
	private bool CheckNewCell( int row, int col )
	{
		foreach( L31_Tile t in _tiles )
		{
			if( t.row == row && t.col == col )
			{
				// A large tile with down set can be entered only moving up, and one without down
				// only moving down. While the ball carries a tile, the two tests together reject
				// any cell that has a tile. A small tile can be entered only moving left.
				if( ( !t.small && t.down ) || _ball._child )
					if( _ball.row <= row ) return false;

				if( ( !t.small && !t.down ) || _ball._child )
					if( _ball.row >= row ) return false;

				if( t.small )
					if( _ball.col <= col ) return false;
			}
		}
		return true;
	}
	
	private void CellAction( int row, int col )
	{
		_ball.ClearChild();
		
		foreach( L31_Tile t in _tiles )
		{
			if( t.row == _ball.row && t.col == _ball.col )
			{
				// The tile in the ball's cell is taken along under matching rules. A large down
				// tile goes when moving up or sideways, and a large up tile when moving down or
				// sideways. A small tile goes when moving left or vertically, or when a tile is
				// already carried.
				if( !t.small && t.down && _ball.row >= row )
					_ball.SetChild( t, t.small );

				if( !t.small && !t.down && _ball.row <= row )
					_ball.SetChild( t, t.small );

				if( t.small && ( _ball.col >= col || _ball._child ) )
					_ball.SetChild( t, t.small );
			}
		}
	}
	
	private void WinCheck()
	{
		// Tiles 2 and 3 are fixed indexes into _tiles.
		if ( _ball.col == 3 && _tiles[2].col == 3 && _tiles[3].col == 3 )
		{
			StartCoroutine( PlaySound.PlayTestSound( "S31_put01" ) );
			PlayMakerFSM fsm = GetComponent<PlayMakerFSM>();
			fsm.Fsm.Event("Global_MGSkip");
			return;
		}
	}

	
	/// <summary>
	/// This places the objects at the exit without changing any row or col values.
	/// </summary>
	public void FinalState()
	{
		_ball.ClearChild();
		
		_ball.gameObject.transform.localPosition = _winCell;
		_tiles[2].transform.localPosition = _winCell;
		_tiles[3].transform.localPosition = _winCell;
	}
	
	public void FullReset()
	{
		_ball.Reset();
		
		foreach( L31_Tile t in _tiles )
			t.Reset();
	}
}
