/*
 * Runs a symbol-matching round in which two of four door symbols fade in and the player presses
 * the statue tiles bearing them. Two correct presses fade the pair out, queue a fresh pair and
 * count a win. A wrong press resets the tiles and the win count and flashes the pair red, while
 * the same pair stays shown. Three wins fire the PlayMaker skip event.
 */
using UnityEngine;
using System.Collections;

public class L25_Controller : MonoBehaviour {
	public 		L25_Tile[]			tiles;
	public 		GameObject[]		doorSymbols;
				int[]				sym;
				int					wins;
	private 	int					hits;
			
	Color _alphaZero = new Color(1f, 1f, 1f, 0f);
	
	void Start () {
		foreach (var d in doorSymbols) {
			d.GetComponent<exSprite>().color = _alphaZero;
		}

		sym = new int[] {0, 1, 2, 3};
	}
	
	public void TileAction (L25_Tile tile) {
		// A match is either shown symbol; each tile counts only once per round because it disables
		// its own collider when pressed.
		if (tile.symbol == sym[0] || tile.symbol == sym[1]) {
			hits++;
		}
		else {
			ResetTiles();
			wins = 0;
			StartCoroutine(RedAlert(doorSymbols[sym[0]]));
			StartCoroutine(RedAlert(doorSymbols[sym[1]]));
		}
		
		if (hits == 2) {
			StartCoroutine(FadeSymbol());	
			// The next pair fades in once this one has faded out, so a symbol in both is not
			// faded out and in at once.
			Invoke("StartGame", .5f);
			ResetTiles();
			wins++;
			WinCheck();
		}
	}

	IEnumerator GetSymbol () {
		// After the shuffle, the first two entries are the symbols shown.
		UtilsMG.ShuffleArray(sym);
		
		StartCoroutine(doorSymbols[sym[0]].FadeTo(1f, .5f, 0f, true, false));
		StartCoroutine(doorSymbols[sym[1]].FadeTo(1f, .5f, 0f, true, false));
		
		yield return new WaitForSeconds (.5f);
	}

	IEnumerator FadeSymbol () {
		StartCoroutine(doorSymbols[sym[0]].FadeTo(0f, .5f, 1f, true, false));
		StartCoroutine(doorSymbols[sym[1]].FadeTo(0f, .5f, 1f, true, false));
		
		yield return new WaitForSeconds (.5f);
	}
	
	void ResetTiles () {
		hits = 0;
		foreach (var t in tiles) {
			t.ResetTile();
		}
	}

	public void StartGame () {
		StartCoroutine(GetSymbol());
	}

	public void WinCheck () {
		if (wins == 3) {
			PlayMakerFSM fsm = GetComponent<PlayMakerFSM>();
			fsm.Fsm.Event("Global_MGSkip");
		}
	}

	public void FinalState () {
		// Cancels a pending StartGame so that no new pair appears after the final state.
		CancelInvoke();
		StartCoroutine(FadeSymbol());
		
		foreach (var t in tiles) {
			t.ResetTile();
			t.collider.enabled = false;
		}
	}

	IEnumerator RedAlert (GameObject symbol) {
		var sprite = symbol.GetComponent<exSprite>();

		var steps = 30;
		var stepTime = .01f;
		var shadeStep = 1f / steps;

		// Green and blue fall from 29/30 to 0 and rise back to 29/30 over 30 steps each, tinting
		// the sprite red and back; each step waits 0.01 s but at least one frame.
		for (int i = steps - 1; i > -1; i--) {
			var color = sprite.color;
			color.g = i * shadeStep;
			color.b = i * shadeStep;
			sprite.color = color;
			yield return new WaitForSeconds(stepTime);
		}

		for (int i = 0; i < steps; i++) {
			var color = sprite.color;
			color.g = i * shadeStep;
			color.b = i * shadeStep;
			sprite.color = color;
			yield return new WaitForSeconds(stepTime);
		}
	}
}
