/*
 * Endpoint of one colour path, with two per colour as BaseType lists. Its highlight shows on hover
 * and stays while it is the selected base, and a click makes the controller select it.
 */
using UnityEngine;

public class L24_Base : MonoBehaviour {
	public enum BaseType {Blue1, Blue2, Green1, Green2, Red1, Red2, Yellow1, Yellow2}

	public 	L24_Controller		controller;
	public 	Renderer			active;
	public 	Color				color;
	public 	BaseType			baseType;
	public	L24_Tile[]			linkTiles;
	public	bool				isActive	= false;
	
	void Start () {
		active.enabled = false;
	}
	
	void OnMouseEnter () {
		active.enabled = true;
	}
	
	void OnMouseExit () {
		if (!isActive) {
			active.enabled = false;
		}
	}
	
	void OnMouseDown () {
		controller.BaseAction(this);
	}

	void Update () {
	
	}
}
