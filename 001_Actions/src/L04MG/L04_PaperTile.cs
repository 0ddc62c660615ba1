/*
 * A draggable piece that moves its parent transform rather than itself. A press reports to the
 * controller and stores the offset from cursor to parent. Update then makes the parent follow the
 * mouse inside fixed bounds each frame. A release reports to the controller, then sets the
 * parent's local z to -7.
 */
using UnityEngine;

namespace L04MG
{
public class L04_PaperTile : MonoBehaviour {
	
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
			
			_clampY = new Vector2(-300, 300);
			_clampX = new Vector2(-490, 490);
		}

		void OnMouseDown()
		{
			StartCoroutine (PlaySound.PlayTestSound ("S04_paper01"));
			OnPress(this);
			_dragOn = true;
			// Keeping this offset stops the piece from jumping so that its parent's origin sits
			// under the cursor.
			_delta = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.parent.position;
		}
		
		void OnMouseUp()
		{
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
				pos.z = -75;
				
				// Bounds are x from -490 to 490 and y from -300 to 300: a cursor at x 600 leaves
				// the piece at x 490.
				if(pos.y < _clampY.x) pos.y = _clampY.x;
				if(pos.y > _clampY.y) pos.y = _clampY.y;
				if(pos.x < _clampX.x) pos.x = _clampX.x;
				if(pos.x > _clampX.y) pos.x = _clampX.y;
				
				transform.parent.position = pos;
			}
		}
	}
}
