/*
 * Runs a lock-picking puzzle of five pins that must be raised in the order given by winNums.
 * MovePick slides the pick under a tile, and MoveUp raises that pin. When the tween ends, WinCheck
 * either advances nextPin or drops every pin with AllDown. All five won sends Global_MGSkip to
 * this object's PlayMakerFSM, and AllUp raises all pins and marks them won without checking.
 */
using UnityEngine;
using System.Collections.Generic;

public class L04_Controller : MonoBehaviour
{
	public List<L04_Tile> tiles;
	public GameObject lockPick;
	private int currentNum = 0;
	private bool[] wins = new bool[5];
	public int[] winNums;
	private GameObject _blockObj;
	/// <summary>
	/// The index of the next pin expected.
	/// </summary>
	private int nextPin = 0;
	private Vector3 initPos;

	private void Start()
	{
		initPos = lockPick.transform.localPosition;
	}

	public void MovePick(int num)
	{
		// Input stays blocked from here until MoveUp's tween completes.
		UtilsMG.Block();
		currentNum = num;
		iTween.MoveTo(lockPick, iTween.Hash(
			"position", tiles[num].getPos(),
			"time", 0.75f,
			"islocal", true,
			"easetype", iTween.EaseType.linear,
			"oncomplete", (System.Action<object>)(x => 
			{
				MoveUp(num);
			})));
	}

	private void MoveUp(int num, bool check = true)
	{
        StartCoroutine(PlaySound.PlayTestSound("S04_jimmy01"));
		// A raised pin can't be clicked again until a reset re-enables its collider.
		tiles[num].collider.enabled = false;

		iTween.ScaleTo(tiles[num].spring, iTween.Hash(
			"x", 10f,
			"y", 10f,
			"z", 4.5f,
			"easetype", iTween.EaseType.linear,
			"time", 0.35f));
		
		iTween.MoveTo(tiles[num].element, iTween.Hash(
			"x", tiles[num].element.transform.localPosition.x,
			"y", 8.84f,
			"z", tiles[num].element.transform.localPosition.z,
			"islocal", true,
			"easetype", iTween.EaseType.linear,
			"time", 0.35f,
			"oncomplete", (System.Action<object>)(x => 
			{
				// AllUp passes check as false, so raising all pins skips WinCheck, but each pin
				// still calls BlockOff.
				if (check)
				WinCheck();
				//unblock
				UtilsMG.BlockOff();
			})));
	}

	private void AllDown()
	{
		foreach (L04_Tile tile in tiles)
		{
			// Colliders stay off while the pins drop and come back only when the pick reaches
			// initPos; wins and nextPin are cleared at once.
			tile.collider.enabled = false;
			MoveDown(tile.num);
		}
		
		iTween.MoveTo(lockPick, iTween.Hash(
			"position", initPos,
			"time", 0.75f,
			"islocal", true,
			"easetype", iTween.EaseType.linear,
			"oncomplete", (System.Action<object>)(x =>
			{
				foreach (L04_Tile tile in tiles)
				{
					tile.collider.enabled = true;
				}
			})));
		for (int i = 0; i < 5; i++)
		{
			wins[i] = false;
		}
		nextPin = 0;
	}

	private void MoveDown(int num)
	{
		iTween.ScaleTo(tiles[num].spring, iTween.Hash(
			"x", 10f,
			"y", 10f,
			"z", 10f,
			"easetype", iTween.EaseType.linear,
			"time", 0.35f));
		iTween.MoveTo(tiles[num].element, iTween.Hash(
			"x", tiles[num].element.transform.localPosition.x,
			"y", 8.712402f,
			"z", tiles[num].element.transform.localPosition.z,
			"islocal", true,
			"easetype", iTween.EaseType.linear,
			"time", 0.35f));
	}

	private void WinCheck()
	{
		PlayMakerFSM fsm = GetComponent<PlayMakerFSM>();
		// winNums is 1-based while tile numbers are 0-based. Reading wins[nextPin] after all five are
		// won would run past the array.
		wins[nextPin] = (currentNum == (winNums[nextPin] - 1));
		if (!wins[nextPin])
		{
			AllDown();
		}
		else
			nextPin++;
		if (wins[0] && wins[1] && wins[2] && wins[3] && wins[4])
		{
			fsm.Fsm.Event("Global_MGSkip");
		}
	}

	private void BlockOff()
	{
		Destroy(_blockObj);
	}

	public void AllUp()
	{
		foreach (L04_Tile tile in tiles)
		{
			tile.collider.enabled = false;
			MoveUp(tile.num, false);
		}

		iTween.MoveTo(lockPick, iTween.Hash(
			"position", initPos,
			"time", 0.75f,
			"islocal", true,
			"easetype", iTween.EaseType.linear,
			"oncomplete", (System.Action<object>)(x =>
			{
				foreach (L04_Tile tile in tiles)
				{
					tile.collider.enabled = true;
				}
			})));
		for (int i = 0; i < 5; i++)
		{
			wins[i] = true;
		}
	}
}
