/*
 * Runs a sliding puzzle on six slots joined by a fixed adjacency graph, with one slot left empty.
 * Each Slot holds an index, its neighbours, a position from UtilsMG.L14_SlotPos and an empty flag.
 * Only tiles on slots next to the empty one get colliders. Clicking such a tile tweens it into the
 * empty slot, after which the slot flags, emptySlot and the tile's pos are swapped. WinCheck then
 * sends "Global_MGSkip" when every tile is at winPos.
 */
using UnityEngine;
using System.Collections.Generic;

class Slot
{
	public int num;
	public Slot[] links;
	public Vector3 pos;
	public bool isEmpty = true;
	
	public Slot(int number, Vector3 position)
	{
		num = number;
		pos = position;
	}
	
	/// <summary>
	/// Returns the last empty neighbour in links order, or null if no neighbour is empty.
	/// </summary>
	public Slot GetEmpty()
	{
		Slot empty = null;
		
		foreach (Slot s in links) {
			if(s.isEmpty)
				empty = s;
		}
		
		return empty;
	}
}

public class L14_Controller : MonoBehaviour {
	
	public List<L14_Tile> tiles;
	
	private List<Slot> _slots = new List<Slot>(6);
	
	private Slot emptySlot;
	
	// Use this for initialization
	void Start () {
		// init slots
		_slots.Add(new Slot(0, UtilsMG.L14_SlotPos (0)));
		_slots.Add(new Slot(1, UtilsMG.L14_SlotPos (1)));
		_slots.Add(new Slot(2, UtilsMG.L14_SlotPos (2)));
		_slots.Add(new Slot(3, UtilsMG.L14_SlotPos (3)));
		_slots.Add(new Slot(4, UtilsMG.L14_SlotPos (4)));
		_slots.Add(new Slot(5, UtilsMG.L14_SlotPos (5)));
		
		// The links are symmetric: whenever slot a lists slot b, slot b also lists slot a.
		_slots[0].links = new []{_slots[1], _slots[5]};
		_slots[1].links = new []{_slots[0], _slots[2], _slots[3], _slots[5]};
		_slots[2].links = new []{_slots[1], _slots[3]};
		_slots[3].links = new []{_slots[1], _slots[2], _slots[4], _slots[5]};
		_slots[4].links = new []{_slots[3], _slots[5]};
		_slots[5].links = new []{_slots[0], _slots[1], _slots[3], _slots[4]};
		
		
		foreach (L14_Tile tile in tiles)
		{
			_slots[tile.pos].isEmpty = false;
		}
		
		// Slot 1 is taken as the empty slot, so the tiles' starting pos values must leave slot 1
		// free.
		emptySlot = _slots[1];
		
		EnableColliders();
	}
	
	public void MoveTo (L14_Tile tile) {

		UtilsMG.Block ();
		StartCoroutine (PlaySound.PlayTestSound ("S14_zodiac_move"));
		// get slot by tile
		
		emptySlot = _slots[tile.pos].GetEmpty();
		
		
		iTween.MoveTo(tile.gameObject, iTween.Hash("position", emptySlot.pos, "islocal", true, "easetype", iTween.EaseType.linear, "time", 0.75f, "oncomplete", new System.Action<object>(delegate(object obj) {
			// emptyNum is read before emptySlot is reassigned, and tile.pos is read before it is
			// overwritten. This lets the target and source slots swap roles.
			int emptyNum = emptySlot.num;
			emptySlot.isEmpty = false;
			emptySlot = _slots[tile.pos];
			emptySlot.num = tile.pos;
			emptySlot.isEmpty = true;
			tile.pos = emptyNum;
			
			
			EnableColliders();
			WinCheck();
			UtilsMG.BlockOff();
			
		})));
	}
	
	private void WinCheck()
	{
		bool win = true;
		
		foreach (L14_Tile tile in tiles) {
			// Check comes first in the &&, so every tile runs it and updates its own visibility
			// even after a miss.
			win = tile.Check() && win;
		}
		
		if (win)
		{
			PlayMakerFSM fsm = GetComponent<PlayMakerFSM>();
			fsm.Fsm.Event("Global_MGSkip");
		}
	}
	
	private void EnableColliders()
	{
		foreach (L14_Tile tile in tiles) {
			tile.collider.enabled = false;
			// A tile is clickable only if its slot neighbours the empty slot: with slot 1 empty,
			// that means tiles on slots 0, 2, 3 and 5.
			foreach (Slot slot in emptySlot.links) {
				if(tile.pos == slot.num)
				{
					tile.collider.enabled = true;
				}
			}
		}
	}

	public void FinalState()
	{
		foreach (L14_Tile tile in tiles) {
			tile.transform.localPosition = UtilsMG.L14_SlotPos(tile.winPos);
			tile.pos = tile.winPos;
			tile.Check();
		}
	}

	public void FullReset()
	{
		foreach (Slot slot in _slots) {
			slot.isEmpty = true;
		}

		foreach (L14_Tile tile in tiles) {
			tile.Reset();
			_slots[tile.pos].isEmpty = false;
		}

		emptySlot = _slots [1];

		EnableColliders ();
	}
}
