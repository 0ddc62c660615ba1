/*
 * Lets a coil be picked up with the mouse and dropped into a slot object whose name contains
 * "coil_slot". Start casts a ray along +z from the coil to find the slot it rests on, marks that
 * slot occupied and hides its particle renderer. A click starts the OnUp coroutine, which frees
 * the slot, makes the coil follow the pointer each frame, and ends on a right click through
 * Release or a left click through Set or Release. Both Release and Set clear _isUp to stop the
 * loop, re-enable the collider and mark a slot occupied again.
 */
using System.Collections;
using UnityEngine;

public class Coil : MonoBehaviour {
	//---Variables---
	[SerializeField] private GameObject _slot;
	/// <summary>
	/// Where Release returns the coil; Set overwrites it with the new slot's position.
	/// </summary>
	private Vector3 _initialPosition;
	private bool _isUp;

	Camera _camera;
	
	#region Start and Update
	void Start () {
		_initialPosition = transform.position;
		_camera = Camera.main;
		Vector3 start = _initialPosition;
		// The ray starts at z -5, in front of the scene, and points along +z, so it reaches the
		// slot collider behind the coil.
		start.z = -5;
		
		RaycastHit hit;
		Physics.Raycast( start, new Vector3(0, 0, 15), out hit);
		if(hit.collider != null && hit.collider.name.Contains("coil_slot")){
			_slot = hit.collider.gameObject;
			_slot.GetComponentInChildren<ParticleRenderer>().enabled = false;
			_slot.GetComponentInChildren<CoilSlot>().isOccupied = true;
		}
	}
	
	#endregion
	
	#region Methods
	
	void OnMouseDown(){
		// A disabled component still receives mouse events, so the check is made here.
		if(enabled) {
			// To prevent grabbing another tool when we are holding one
			if(Services.HUD.TabInventory.TakenTool!=null) return;
			StartCoroutine("OnUp");
		}
	}
	
	IEnumerator OnUp(){
		_slot.GetComponentInChildren<CoilSlot>().isOccupied = false;
		_slot.GetComponentInChildren<ParticleRenderer>().enabled = true;
		
		// to prevent the collider raycast to hit these slots
		yield return null;
		collider.enabled = false;
		
		_isUp = true;
		while(_isUp){
			//Get the position of the mouse pointer
			Vector3 pos = _camera.ScreenToWorldPoint( Input.mousePosition );
			// The dragged coil is drawn at z -100, in front of the slots.
			pos.z = -100;
			this.transform.position = pos;
			
			if(Input.GetMouseButtonDown(1)){
				yield return null;
				Release();
			}
			if(Input.GetMouseButtonDown(0)){
				// The collider was disabled above, so this ray from z -15 skips the coil and
				// reaches the slot under the pointer.
				pos.z = -15;
				RaycastHit hit;
				Physics.Raycast( pos, new Vector3(0, 0, 15), out hit);
				if(hit.collider != null && hit.collider.name.Contains("coil_slot")){
					Set(hit.collider.gameObject);
				}
				else {
					Release();
				}
			}
			
			yield return null;
		}
	}
	
	/// <summary>
	/// _slot is still the slot the coil was taken from, so that slot is marked occupied again.
	/// </summary>
	public void Release(){
		_isUp = false;
		collider.enabled = true;
		this.transform.position = _initialPosition;
		_slot.GetComponentInChildren<ParticleRenderer>().enabled = false;
		_slot.GetComponentInChildren<CoilSlot>().isOccupied = true;
	}
	
	void Set(GameObject slot){
		_isUp = false;
		_slot = slot;
		
		// The coil becomes a child of the slot and its z -10 position becomes the new return
		// point.
		transform.parent = slot.transform;
		Vector3 pos = slot.transform.position;
		pos.z = -10;
		this.transform.position = pos;
		_initialPosition = pos;
		
		collider.enabled = true;
		slot.GetComponentInChildren<ParticleRenderer>().enabled = false;
		slot.GetComponentInChildren<CoilSlot>().isOccupied = true;
	}
	#endregion
}
