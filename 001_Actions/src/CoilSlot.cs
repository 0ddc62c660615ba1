using UnityEngine;

public class CoilSlot : MonoBehaviour {
	//---Variables---
	[SerializeField] private ParticleRenderer[] _previousSlots;
	[SerializeField] private bool _isFirst;
	private ParticleRenderer _slot;

	#region Start and Update
	private void Awake () {
		_slot = GetComponent<ParticleRenderer>();
	}
	
	/// <summary>
	/// A slot's particles show only when it is empty and, unless marked first, at least one listed
	/// previous slot is showing.
	/// </summary>
	void Update () {
		bool enableSlot = false;
		// If occupied, we make it invisible
		if(isOccupied){
			enableSlot = false;
		}
		// If first, we activate it
		else if(_isFirst) {
			enableSlot = true;
		}
		// If its not first, we look at the state of the previous one
		else if(_previousSlots.Length > 0) {
			for (int i = 0; i < _previousSlots.Length; i++) {
				if(_previousSlots[i].enabled) {
					enableSlot = true;
					break;
				}
			}
		}
		else {
			// A slot that is not first and lists no previous slots is always shown when empty.
			enableSlot = true;
		}
		_slot.enabled = enableSlot;
	}
	#endregion

	public bool isOccupied { get; set; }
}
