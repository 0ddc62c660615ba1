/*
 * The puzzle is solved when every tile's position is 0, which sends Global_MGSkip. FinalState only
 * zeroes the tiles' angles and leaves position unchanged.
 */
using UnityEngine;

public class L21_Controller : MonoBehaviour {
	
	public L21_Tile[] tiles;
	private bool _win;
	
	public void Check() {
		_win = true;
		
		foreach (L21_Tile tile in tiles){
			_win = _win && tile.position == 0;
		}
		
		if(_win){
			PlayMakerFSM fsm = GetComponent<PlayMakerFSM>();
			fsm.Fsm.Event("Global_MGSkip");
		}
	}
	
	public void FinalState()
	{
		foreach(var item in tiles)
		{
			item.transform.localEulerAngles = Vector3.zero;
		}
	}
	
}
