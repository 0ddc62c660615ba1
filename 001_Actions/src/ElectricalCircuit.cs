/*
 * Shows the lamp sprite only while every slot renderer is enabled. Update turns it off, and
 * LateUpdate sets it again after the other scripts' Update calls.
 */
using UnityEngine;

public class ElectricalCircuit : MonoBehaviour {
	//---Variables---
	[SerializeField] private exSprite _lampSprite;
	[SerializeField] private ParticleRenderer[] _slots;
	
	//---Methods---
	#region Start and Update
	private void Update () {
		_lampSprite.enabled = false;
	}
	
	private void LateUpdate () {
		bool on = true;
		for (int i = 0; i < _slots.Length; i++) {
			if(!_slots[i].enabled) {
				on = false;
				break;
			}
		}
		_lampSprite.enabled = on;
	}
	#endregion
}
