/*
 * Makes a piece draggable. A press reports to the controller and starts Update following the
 * cursor; a release reports again and stops the drag. The whole parent object moves, and the grab
 * offset is kept so the piece does not jump.
 */
using UnityEngine;

namespace L19MG
{
	public class L19_Tile : MonoBehaviour {
		
		private bool _dragOn;
		private Vector3 _delta = Vector3.zero;
		
		private Vector2 _clampY;
		private Vector2 _clampX;
		
		private Vector2 _anchorPos = Vector2.zero;
		
		public GameObject Anchor;
		public Vector2 AnchorPosition = Vector2.zero;
		
		private Vector2 screenValue;
		
		internal OnTilePress OnPress;
		internal OnTileRelease OnRelease;
		
		public Vector3 _initPos;
		
		// Use this for initialization
		void Start () {
			_initPos = transform.parent.localPosition;
			screenValue = new Vector2(Screen.width, Screen.height);
			
			_clampY = new Vector2(-100f, 500f);
			_clampX = new Vector2(-490f, 400f);
			
		}
		
		void OnMouseDown() {
			StartCoroutine(PlaySound.PlayTestSound("S19_crystal01"));
			OnPress(this);
			_dragOn = true;
			// This is the offset from the parent to the cursor's world point. Update subtracts it
			// so the grabbed spot stays under the cursor.
			_delta = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.parent.position;
			
		}
		
		void OnMouseUp() {
			StartCoroutine(PlaySound.PlayTestSound("S19_crystal01"));
			OnRelease(this);
			_dragOn = false;
			_delta = Vector3.zero;
			Vector3 conPos = transform.parent.localPosition;
			// This runs after OnRelease, so the z of -7 also replaces the z of a restored
			// _initPos.
			conPos.z = -7f;
			transform.parent.localPosition = conPos;
		}
		
		void Update() {
			if (!_dragOn)
				return;
			Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition) - _delta;
			// While dragged, the piece sits at z -75 and is clamped to x in [-490, 400] and y in
			// [-100, 500]. For example, a cursor point at x -600 holds the piece at -490.
			pos.z = -75f;
			
			if (pos.y < _clampY.x) pos.y = _clampY.x;
			if (pos.y > _clampY.y) pos.y = _clampY.y;
			
			if (pos.x < _clampX.x) pos.x = _clampX.x;
			if (pos.x > _clampX.y) pos.x = _clampX.y;
			
			transform.parent.position = pos;
		}
	}
}
