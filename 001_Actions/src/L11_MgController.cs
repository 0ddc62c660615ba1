/*
 * Runs a three-ring rotation puzzle over tiles at slot indices 0 to 9. Each ring turns four slots
 * by a quarter: ring 0 cycles 0→4→7→3, ring 1 cycles 1→5→8→4 and ring 2 cycles 2→6→9→5, so slots 4
 * and 5 are shared. The slot indices change at once, and then the tiles ride the ring object
 * during the animation. On completion, tiles are detached and non-clear tiles are shown only in
 * their winning slot. WinCheck sends "Global_MGSkip" when every tile passes Check.
 */
using UnityEngine;
using System.Collections.Generic;

public class L11_MgController : MonoBehaviour {
	
	public List<L11_Tile> elements;
	
	public List<GameObject> rings;
	
	// Use this for initialization
	void Start () {
		foreach (L11_Tile tile in elements) {
			// Clear tiles keep their renderer state; other tiles start hidden unless already in
			// place.
			if(!tile.isClear)
			{
				if(!tile.Check())
				{
					tile.renderer.enabled = false;
				}
			}
		}
	}
	
	public void RotateRing1()
	{
		Rotate (0);
	}
	
	public void RotateRing2()
	{
		Rotate (1);
	}
	
	public void RotateRing3()
	{
		Rotate (2);
	}
	
	private void Rotate(int ring)
	{
		UtilsMG.Block ();
		// Collects the tiles this turn moves, so the completion callback detaches and rechecks
		// only those.
		List<L11_Tile> tiles = new List<L11_Tile> (4);
		if (ring == 0) {
			
			foreach (L11_Tile tile in elements) {
				// The else-if chain moves each tile at most one step. Without it, a tile sent from
				// 0 to 4 would be moved again from 4 to 7 in the same pass.
				if(tile.pos == 0)
				{
					tile.pos = 4;
					tile.transform.parent = rings[ring].transform;
					tiles.Add(tile);
				}
				else if(tile.pos == 4)
				{
					tile.pos = 7;
					tile.transform.parent = rings[ring].transform;
					tiles.Add(tile);
				}
				else if(tile.pos == 7)
				{
					tile.pos = 3;
					tile.transform.parent = rings[ring].transform;
					tiles.Add(tile);
				}
				else if(tile.pos == 3)
				{
					tile.pos = 0;
					tile.transform.parent = rings[ring].transform;
					tiles.Add(tile);
				}
			}
		}
		
		if (ring == 1) {
			
			foreach (L11_Tile tile in elements) {
				
				if(tile.pos == 1)
				{
					tile.pos = 5;
					tile.transform.parent = rings[ring].transform;
					tiles.Add(tile);
				}
				else if(tile.pos == 5)
				{
					tile.pos = 8;
					tile.transform.parent = rings[ring].transform;
					tiles.Add(tile);
				}
				else if(tile.pos == 8)
				{
					tile.pos = 4;
					tile.transform.parent = rings[ring].transform;
					tiles.Add(tile);
				}
				else if(tile.pos == 4)
				{
					tile.pos = 1;
					tile.transform.parent = rings[ring].transform;
					tiles.Add(tile);
				}
			}
		}
		
		if (ring == 2) {
			
			foreach (L11_Tile tile in elements) {
				if(tile.pos == 2)
				{
					tile.pos = 6;
					tile.transform.parent = rings[ring].transform;
					tiles.Add(tile);
				}
				else if(tile.pos == 6)
				{
					tile.pos = 9;
					tile.transform.parent = rings[ring].transform;
					tiles.Add(tile);
				}
				else if(tile.pos == 9)
				{
					tile.pos = 5;
					tile.transform.parent = rings[ring].transform;
					tiles.Add(tile);
				}
				else if(tile.pos == 5)
				{
					tile.pos = 2;
					tile.transform.parent = rings[ring].transform;
					tiles.Add(tile);
				}
			}
		}
		
		// The ring turns -90 degrees about z over one second. Each moved tile gets its own +90,
		// which offsets the ring's turn while the tile rides it.
		iTween.RotateAdd(rings[ring], iTween.Hash("x", 0f, "y", 0f, "z", -90f, "time", 1.0f, "easetype", iTween.EaseType.linear, "oncomplete", new System.Action<object>(delegate(object x) {
			foreach (L11_Tile tile in tiles) {
				tile.transform.parent = null;
				if(!tile.isClear)
				{
					if(tile.Check())
						tile.renderer.enabled = true;
					else
						tile.renderer.enabled = false;
				}
			}
			WinCheck();
			UtilsMG.BlockOff();
		})));
		
		Vector3 degree = new Vector3 (0.0f, 0.0f, 90.0f);
		foreach (L11_Tile tile in tiles) {
			iTween.RotateAdd(tile.gameObject, degree, 1.0f);
		}
	}
	
	private void WinCheck()
	{
		bool win = true;
		
		foreach (L11_Tile tile in elements) {
			win = tile.Check () && win;
		}
		
		if (win)
		{
			PlayMakerFSM fsm = GetComponent<PlayMakerFSM>();
			fsm.Fsm.Event("Global_MGSkip");
		}
	}

	public void FinalState()
	{
		foreach (L11_Tile tile in elements) {
			tile.renderer.enabled = true;
			tile.SetPos();
		}

		foreach (GameObject ring in rings) {
			// After the tiles snap to their winning positions, each ring spins one full turn over
			// ten seconds.
			iTween.RotateAdd(ring, iTween.Hash("x", 0f, "y", 0f, "z", -360f, "time", 10.0f, "easetype", iTween.EaseType.linear));
		}
	}

	public void FullReset()
	{
		foreach (L11_Tile tile in elements) {
			// Each tile is restored to its starting slot and position, and non-clear tiles are
			// shown exactly when they already match.
			tile.Reset ();
			if(!tile.isClear)
				tile.renderer.enabled = tile.Check();
		}
	}
}
