/*
 * Runs a pouring puzzle among cups. The first click selects a source; the second pours its gold
 * into the clicked cup until that cup is full or the source is empty. Each pour updates the
 * counts, digit displays, fill visuals and cup heights. The puzzle is won when every cup holds its
 * win amount.
 */
using UnityEngine;

public class L22_Controller : MonoBehaviour {
	
	public L22_Tile[] tiles;
	
	private L22_Tile _activeTile;
	
	void Start () {
		
	}
	
	void Update () {
		
	}
	
	public void CupAction(L22_Tile tile) {
		if (_activeTile == null) {
			_activeTile = tile;
			_activeTile.active.enabled = true;
			// The source's collider is now off, so the second click must land on a different cup.
			_activeTile.collider.enabled = false;
		}
		else {
			GoldMove(tile);
			_activeTile.active.enabled = false;
			_activeTile = null;
			foreach (L22_Tile cup in tiles)
				cup.collider.enabled = true;
			WinCheck();
		}
		
	}
	
	/// <summary>
	/// goldRes is what stays in the source after the target is topped up to capacity; if it is
	/// negative, everything moves. For example, 5 poured into a cup of capacity 3 holding 1 leaves
	/// 3 and fills the cup to 3. Pouring 2 into a cup of capacity 5 holding 1 gives 0 and 3.
	/// </summary>
	public void GoldMove(L22_Tile tile) {
		StartCoroutine(PlaySound.PlayTestSound("S22_money01"));
		int goldRes = _activeTile.gold - tile.capacity + tile.gold;
		int goldSum = tile.capacity;
		
		if (goldRes < 0) { 
			goldRes = 0;
			goldSum = tile.gold + _activeTile.gold;
		}
		
		// These branches compare old and new amounts to swap the visuals: gold1 goes with a full
		// cup and gold2 with a partly filled one.
		if (_activeTile.gold == _activeTile.capacity && goldRes == 0)
			StartCoroutine(_activeTile.gold1.FadeTo(0f, 0.5f, 1f));
		if (_activeTile.gold == _activeTile.capacity && goldRes != 0 && goldRes != _activeTile.capacity){
			StartCoroutine(_activeTile.gold1.FadeTo(0f, 0.5f, 1f));
			StartCoroutine(_activeTile.gold2.FadeTo(1f, 0.5f, 0f));
		}
		if (_activeTile.gold != _activeTile.capacity && _activeTile.gold != 0 && goldRes == 0)
			StartCoroutine(_activeTile.gold2.FadeTo(0f, 0.5f, 1f));
	
		if (tile.gold == 0 && goldSum == tile.capacity)
			StartCoroutine(tile.gold1.FadeTo(1f, 0.5f, 0f));
		if (tile.gold == 0 && goldSum != tile.capacity && goldSum != 0)
			StartCoroutine(tile.gold2.FadeTo(1f, 0.5f, 0f));
		if (tile.gold != 0 && tile.gold != tile.capacity && goldSum == tile.capacity){
			StartCoroutine(tile.gold2.FadeTo(0f, 0.5f, 1f));
			StartCoroutine(tile.gold1.FadeTo(1f, 0.5f, 0f));
		}
		
		_activeTile.gold = goldRes;
		tile.gold = goldSum;
		
		_activeTile.digits.SetNumber(goldRes);
		tile.digits.SetNumber(goldSum);
		
		MoveCup(_activeTile);
		MoveCup(tile);
	}
	
	/// <summary>
	/// Sets the cup's local y by its fill: -20 when empty, -50 when full, and -30 otherwise.
	/// </summary>
	private void MoveCup(L22_Tile tile) {
		UtilsMG.Block();
		float moveY = -30f;
		if (tile.gold == 0)
			moveY = -20f;
		if (tile.gold == tile.capacity)
			moveY = -50f;
		
		iTween.MoveTo(tile.gameObject, iTween.Hash("x", tile.transform.localPosition.x, "y", moveY, "z", tile.transform.localPosition.z, 
			"islocal", true, "easetype", iTween.EaseType.linear, "time", 0.3f, "oncomplete", (System.Action<object>)((x) => {
			UtilsMG.BlockOff();
			})));
	}
	
	private void WinCheck() {
		bool win = true;
		foreach (L22_Tile tile in tiles)
			win = win && (tile.gold == tile.win);
		if (win){
			PlayMakerFSM fsm = GetComponent<PlayMakerFSM>();
			fsm.Fsm.Event("Global_MGSkip");
		}
	}
	
	/// <summary>
	/// Puts every cup at its win amount, with the gold2 visual shown and gold1 hidden.
	/// </summary>
	private void FinalState()
	{
		foreach(var tile in tiles)
		{
			tile.gold = tile.win;
			tile.digits.SetNumber(tile.gold);
			MoveCup(tile);
			StartCoroutine(tile.gold1.FadeTo(0f, 0f, 0f, false, false));
			StartCoroutine(tile.gold2.FadeTo(1f, 0f, 1f, false, false));
		}
		StartCoroutine(tiles[1].gold1.FadeTo(0f, 0f, 0f, false, false));
	}
	/// <summary>
	/// Restores each cup's starting gold and clears both visuals, then shows gold1 on the first cup
	/// only.
	/// </summary>
	public void FullReset()
	{
		_activeTile = null;
		foreach(var tile in tiles)
		{
			tile.Reset();
			tile.collider.enabled = true;
			tile.digits.SetNumber(tile.gold);
			MoveCup(tile);
			StartCoroutine(tile.gold1.FadeTo(0f, 0f, 0f, false, false));
			StartCoroutine(tile.gold2.FadeTo(0f, 0f, 0f, false, false));
		}
		StartCoroutine(tiles[0].gold1.FadeTo(1f, 0f, 1f, false, false));
		
	}
}
