/*
 * Runs a pair-matching board. Check holds the first revealed tile and compares the second with it
 * by symbol. A matched pair is destroyed and counter is decreased; a mismatch turns both tiles
 * back. When counter reaches zero, the attached PlayMakerFSM gets the Global_MGSkip event.
 */
using UnityEngine;

public class L16_Controller : MonoBehaviour {
	
	public int counter = 9;
	
	private L16_Tile _firstTile;
	private L16_Tile _secondTile;
	public GameObject destroyPrefab;
	
	public L16_Tile[] tiles;
	
	void Start () {
		
	}
	
	public void Check(L16_Tile tile) {
		if (!_firstTile){
			_firstTile = tile;
		}
		else{
			_secondTile = tile;
			if (_firstTile.symbol == _secondTile.symbol){
				_firstTile.DestroyTile();
				_secondTile.DestroyTile();
				WinCheck();
			}
			else{
				_firstTile.RotateBack ();
				_secondTile.RotateBack ();
				_firstTile.collider.enabled = true;
				_secondTile.collider.enabled = true;
			}
			_firstTile = _secondTile = null;
		}
	}
	
	private void WinCheck() {
		counter--;
		if(counter == 0){
			PlayMakerFSM fsm = GetComponent<PlayMakerFSM>();
			fsm.Fsm.Event("Global_MGSkip");
		}
	}
	
	public void FinalState()
	{
		foreach(var tile in tiles)
		{
			// Destroyed tiles compare as false under Unity's null check, so pairs that were
			// already cleared are skipped.
			if(tile)
				tile.DestroyTile();
		}
	}
}
