/*
 * Drives five lamps from which CoilSlots are occupied, and declares the puzzle solved once all
 * lamps are off.
 */
using UnityEngine;

public class Transformer : MonoBehaviour {
	//---Variables---
	[SerializeField] private Collider[] _coils;
	[SerializeField] private exSprite[] _lamps;
	[SerializeField] private CoilSlot[] _slots;
	[SerializeField] private string _victoryFlag = "transformer_complete";
	
	
	#region Start and Update
	void Start () {
	
	}
	
	void Update () {
		int i;
		// Each lamp starts lit and occupied slots turn particular lamps off. Slots 5 and 9
		// together turn off lamps 1 to 4, and only slot 3 turns off lamp 0.
		bool[] state = new bool[5];
		for (i = 0; i < 5; i++) {
			state[i] = true;
		}
		if(_slots[0].isOccupied == true)
			state[1] = false;
		
		if( _slots[1].isOccupied == true ){
			state[2] = false;
			state[3] = false;
		}
		
		if( _slots[3].isOccupied == true )
			state[0] = false;
		
		if(	_slots[2].isOccupied == true ||
			_slots[6].isOccupied == true )
			state[4] = false;
		
		if(	_slots[5].isOccupied == true &&
			_slots[9].isOccupied == true ) {
			state[1] = false;
			state[2] = false;
			state[3] = false;
			state[4] = false;
		}
		
		bool complete = true;
		for (i = 0; i < 5; i++) {
			_lamps[i].enabled = state[i];
			if( _lamps[i].enabled ) {
				complete = false;
			}
		}
		// F5 forces the win. Winning writes _victoryFlag into the profile hash, disables every
		// coil collider so coils can't be clicked, and stops this Update.
		if(complete || Input.GetKeyUp(KeyCode.F5)){
			Services.SaveLoad.CurrentProfile.Hash[_victoryFlag] = true;
			for(i=0; i < _coils.Length; i++) {
				_coils[i].enabled = false;
			}
			enabled = false;
		}
	}
	#endregion
}
