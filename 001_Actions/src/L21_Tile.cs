/*
 * A rotating ring. Each click advances position by one step of 360 / numPos degrees and tweens to
 * the new absolute angle, after which the controller checks for a win.
 */
using UnityEngine;

public class L21_Tile : MonoBehaviour {

	public L21_Controller controller;
	public int position;
	public int numPos;
	public bool direction;
	private float _rotation;
	
	// Use this for initialization
	void Start () {
		renderer.enabled = false;
		// This uses integer arithmetic: numPos 4 gives 90, or -90 when direction is true. The
		// starting angle is this step times position.
		_rotation = (direction ? -1 : 1) * 360 / numPos;
		transform.Rotate(new Vector3(0f, 0f, _rotation * position));
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnMouseEnter() {
		renderer.enabled = true;
	}
	
	void OnMouseExit() {
		renderer.enabled = false;
	}
	
	void OnMouseDown() {
		StartCoroutine(PlaySound.PlayTestSound("S21_potters_wheel01"));
		UtilsMG.Block();
		iTween.RotateTo(gameObject, 
			iTween.Hash("x", 0f, "y", 0f, "z", GetRotation(), "islocal", true, 
				"easetype", iTween.EaseType.linear, "time", 0.75f, 
				"oncomplete", (System.Action<object>)((x) => {
					// After the last step, e.g. position 4 of 4 at 360 degrees, position wraps to
					// 0 and the rotation is reset, so angles start over.
					if(position == numPos) 
					{
						position = 0;
						transform.localRotation = new Quaternion(0f,0f,0f,0f);
					}
					controller.Check();
					UtilsMG.BlockOff();
				})));
		
	}
	
	private float GetRotation() {
		position++;
		Debug.Log("rotate = " + _rotation * position);
		Debug.Log("pos = " + position);
		return _rotation * position;
	}
}
