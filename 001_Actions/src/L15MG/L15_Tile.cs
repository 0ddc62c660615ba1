/*
 * A draggable piece that moves its parent. A press plays a sound, notifies the controller and
 * stores the cursor-to-parent offset. Each frame while held, the parent follows the mouse at z
 * -117 within fixed bounds. A release plays a second sound, notifies the controller and sets the
 * parent's local z to -7.
 */
using UnityEngine;

namespace L15MG{
  public  class L15_Tile : MonoBehaviour {
		
		private Vector3 _delta = Vector3.zero;
		private Vector2 _anchorPos = Vector2.zero;
		public Vector2 AnchorPosition = Vector2.zero;
		
		public GameObject Anchor;
		
		internal OnTilePress OnPress;
		internal OnTileRelease OnRelease;
		
		bool _dragOn = false;
		Vector2 _clampY;
		Vector2 _clampX;
		
		private Vector2 screenValue;
		
		// Use this for initialization
		void Start () {
			screenValue = new Vector2(Screen.width, Screen.height);
			
			_clampY = new Vector2(-450, 530);
			_clampX = new Vector2(-280, 320);
		}
		
		void OnMouseDown()
		{
			StartCoroutine (PlaySound.PlayTestSound ("S15_stone_shield01"));
			OnPress(this);
			_dragOn = true;
			// This offset keeps the grab point under the cursor instead of snapping the parent's
			// origin to it.
			_delta = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.parent.position;
		}
		
		void OnMouseUp()
		{
			StartCoroutine (PlaySound.PlayTestSound ("S15_stone_shield02"));
			OnRelease(this);
			_dragOn = false;
			_delta = Vector3.zero;
			Vector3 conPos = transform.parent.localPosition;
			conPos.z = -7;
			transform.parent.localPosition = conPos;
			
		}
		
		void Update()
		{
			if(_dragOn)
			{
				Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition) - _delta;
				pos.z = -117;
				
				// Bounds are y from -450 to 530 and x from -280 to 320: a cursor at y 600 leaves
				// the piece at y 530.
				if(pos.y < _clampY.x) pos.y = _clampY.x;
				if(pos.y > _clampY.y) pos.y = _clampY.y;
				if(pos.x < _clampX.x) pos.x = _clampX.x;
				if(pos.x > _clampX.y) pos.x = _clampX.y;
				
				transform.parent.position = pos;
			}
		}
	}
}
