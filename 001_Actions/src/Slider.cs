using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Slider : MonoBehaviour {
	/// <summary>
	/// maxX is the end of the knob's travel, and the knob's starting x is read from the scene.
	/// </summary>
	public int maxX = 84;
	
	//---Variables---
	private int startX;
	public float defaultValue;
	private float _value;
	private GameObject _slider;
	private bool mouseDown;
	
	//---Properties---
	public float Value {
		get { return _value; }
		set { _value = value; UpdatePosition(); }
	}
	
	#region Start and Update
	
		void Awake () {
			_slider = transform.FindChild("SliderButton").gameObject;
			startX = (int)_slider.transform.localPosition.x;
		}
		
		// Use this for initialization
		void Start () {
			Value = defaultValue;
		}
		
		// Update is called once per frame
		void Update () {
			if(Input.GetMouseButtonDown(0)) {
				if(HitTest()) {
					mouseDown = true;
					// Only a press on the slider or one of its children starts a drag; the
					// coroutine runs until the button is released.
					StartCoroutine("UpdateValue");
				}
			}
			if(mouseDown && Input.GetMouseButtonUp(0)) {
				mouseDown = false;
			}
		}
		
	#endregion
	
	#region Methods
		
		IEnumerator UpdateValue() {
			while(mouseDown) {
				float posX = Services.HUDCamera.ScreenToWorldPoint(Input.mousePosition).x;
				// The pointer x is made relative to the slider's origin and clamped to [startX, maxX].
				posX -= transform.position.x;
				if(posX <= startX) {
					posX = startX;
				}
				if(posX >= maxX) {
					posX = maxX;
				}
				// The value runs from 0 at startX to 1 at maxX.
				Value = (posX - startX) / (maxX - startX);
				yield return new WaitForEndOfFrame();
			}
		}
		
		void UpdatePosition() {
			Vector3 position = _slider.transform.localPosition;
			// The knob is placed by lerping from startX to maxX, not to startX + maxX.
			position.x = Mathf.Lerp(startX, maxX, Value); 
			_slider.transform.localPosition = position;
		}
	
		bool HitTest() {
			Vector3 start = Services.HUDCamera.ScreenToWorldPoint(Input.mousePosition);
			start.z = -100;
			RaycastHit hit;
			if(Physics.Raycast(start, Vector3.forward, out hit) && hit.collider != null) {
				// A hit counts on the slider object itself or on any of its direct children.
				if(hit.collider.transform.parent != null && hit.collider.transform.parent.gameObject == this.gameObject)
					return true;
				else if( hit.collider.gameObject == this.gameObject)
						return true;
			}
			return false;
		}
	#endregion
}
