/*
 * Shows a highlight on hover; a click asks the controller to slide the wheel one step.
 */
using UnityEngine;

public class L19_Cogweel : MonoBehaviour {

	public L19_Controller controller;

	void Start () {
		renderer.enabled = false;
	}
	
	void OnMouseEnter() {
		renderer.enabled = true;
	}

	void OnMouseExit() {
		renderer.enabled = false;
	}

	void OnMouseDown() {
		controller.MoveWheel();
	}

}
