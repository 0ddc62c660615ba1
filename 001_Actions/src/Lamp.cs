/*
 * Shows its own sprite only while every listed slot renderer is enabled. An empty _previousSlots
 * list keeps it shown.
 */
using UnityEngine;

public class Lamp : MonoBehaviour {
	//---Variables---
	[SerializeField] private ParticleRenderer[] _previousSlots;
	private exSprite _sprite;

	#region Start and Update
	void Awake () {
		_sprite = GetComponent<exSprite>();
	}
	
	void Update () {
		bool on = true;
		for (int i = 0; i < _previousSlots.Length; i++) {
			if(!_previousSlots[i].enabled) {
				on = false;
				break;
			}
		}
		_sprite.enabled = on;
	}
	#endregion
}
