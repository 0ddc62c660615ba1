/*
 * Runs a sliding-tile puzzle on a four-by-four grid, with tiles laid out randomly or in a fixed
 * pattern and the empty slot held in freeRow and freeCol. Tile objects call MoveTile, which slides
 * a tile only when it sits orthogonally next to that slot, using GetPosition for coordinates.
 * After each slide, WinCheck may fire the PlayMaker skip event. Awake runs before Start, so the
 * inspector coordinates are saved for FinalState before any shuffle.
 */
using UnityEngine;

public class L23_Controller : MonoBehaviour {
	public L23_Tile[] tiles;
	public int freeRow;
	public int freeCol;
	
	public bool _random = true;
	
	void Awake () {
		foreach (var t in tiles) {
			t.initCol = t.col;
			t.initRow = t.row;
		}
	}
	
	void Start () {
		int[] rows = new int[] {0, 1, 2, 3};
		int[] cols = new int[] {0, 1, 2, 3};
		
		if (_random) {
			ShuffleArray(rows);
			ShuffleArray(cols);
			
			int currentRow = 0;
			int currentCol = 0;
			
			// Fills the shuffled grid row by row, four tiles per row; with fifteen tiles, the slot
			// at rows[3], cols[3] is left over and becomes the free one.
			foreach (var t in tiles) {
				t.row = rows[currentRow];
				t.col = cols[currentCol];
				
				currentCol++;
				if (currentCol == 4) {
					currentCol = 0;
					currentRow++;
				}
				
				t.transform.localPosition = GetPosition(t.row, t.col);
			}
		}
		else {
			// Fixed layout leaves rows and cols unshuffled, so the empty slot is row 3, column 3.
			tiles[0].row = 2; tiles[0].col = 1;
			tiles[1].row = 2; tiles[1].col = 3;
			tiles[2].row = 1; tiles[2].col = 1;
			tiles[3].row = 2; tiles[3].col = 2;
			tiles[4].row = 0; tiles[4].col = 2;
			tiles[5].row = 1; tiles[5].col = 2;
			tiles[6].row = 0; tiles[6].col = 0;
			tiles[7].row = 0; tiles[7].col = 3;
			tiles[8].row = 3; tiles[8].col = 2;
			tiles[9].row = 3; tiles[9].col = 1;
			tiles[10].row = 1; tiles[10].col = 3;
			tiles[11].row = 0; tiles[11].col = 1;
			tiles[12].row = 3; tiles[12].col = 0;
			tiles[13].row = 1; tiles[13].col = 0;
			tiles[14].row = 2; tiles[14].col = 0;
			
			foreach (var t in tiles) {
				t.transform.localPosition = GetPosition(t.row, t.col);
			}
		}

		freeRow = rows[3];
		freeCol = cols[3];
	}
	
	public void MoveTile (L23_Tile tile) {
		// Adjacency test: distance one along exactly one axis. For example, a tile at (2,3) with
		// the free slot at (3,3) moves, while one at (2,2) is diagonal and is ignored.
		if ((Mathf.Abs(tile.row - freeRow) == 1 && tile.col == freeCol) ||
			(Mathf.Abs(tile.col - freeCol) == 1 && tile.row == freeRow))
		{
		UtilsMG.Block();
		StartCoroutine(PlaySound.PlayTestSound("S23_barley-break01"));
			
		iTween.MoveTo(tile.gameObject,
			iTween.Hash(
				"position", GetPosition(freeRow, freeCol),
				"islocal", true,
				"easetype", iTween.EaseType.linear, "time", .5f,
				"oncomplete", (System.Action<System.Object>)((x) =>
                {
					// Grid coordinates are swapped only after the half-second slide ends, so
					// freeRow and freeCol still describe the old slot during the animation.
					var tmpRow = freeRow;
					freeRow = tile.row;
					tile.row = tmpRow;
						
					var tmpCol = freeCol;
					freeCol = tile.col;
					tile.col = tmpCol;
					
					UtilsMG.BlockOff();
					
					WinCheck();
                })
			)
		);
		}
	}
	
	public Vector3 GetPosition (int row, int col) {
		// Row 0 is the top and column 0 the left; for example, row 1, col 2 gives (64, 55, -6).
		// Indices outside 0 to 3 throw.
		var posY = new float[] {189, 55, -80, -215};
		var posX = new float[] {-208, -73, 64, 199};
		
		return new Vector3(posX[col], posY[row], -6f);
	}
	
	void WinCheck () {
		// Only eight tiles are tested, all in columns 1 and 2; the remaining tiles may sit
		// anywhere.
		if (tiles[1].row == 0 && tiles[1].col == 1 &&
			tiles[2].row == 0 && tiles[2].col == 2 &&
			
			tiles[5].row == 1 && tiles[5].col == 1 &&
			tiles[6].row == 1 && tiles[6].col == 2 &&
			
			tiles[9].row == 2 && tiles[9].col == 1 &&
			tiles[10].row == 2 && tiles[10].col == 2 &&
			
			tiles[7].row == 3 && tiles[7].col == 1 &&
			tiles[11].row == 3 && tiles[11].col == 2
		) {
			PlayMakerFSM fsm = GetComponent<PlayMakerFSM>();
			fsm.Fsm.Event("Global_MGSkip");
		}
	}
	
	public static void ShuffleArray<T>(T[] arr) {
		for (int i = arr.Length - 1; i > 0; i--) {
			// Range with int bounds excludes the upper one, so swapIdx runs from 0 to i-1 and no
			// element stays at its starting index.
			int swapIdx = UnityEngine.Random.Range(0, i);
			T tmp = arr[i];
			arr[i] = arr[swapIdx];
			arr[swapIdx] = tmp;
		}
	}

	public void FinalState () {
		foreach (var t in tiles) {
			t.row = t.initRow;
			t.col = t.initCol;
			t.transform.localPosition = GetPosition(t.row, t.col);
		}
	}

	public void FullReset () {
		Start();
	}
}
