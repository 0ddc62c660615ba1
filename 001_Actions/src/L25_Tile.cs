/*
 * Statue tile. It highlights under the pointer; when pressed, it shows its first child's renderer
 * as the pushed look, stops taking clicks and reports its symbol to the controller. ResetTile
 * makes it pressable again.
 */
using UnityEngine;

public class L25_Tile : MonoBehaviour {
	public 	int			symbol;
		    Renderer	_push;
	public	L25_Controller		    controller;
	
	void Start () {
		_push = transform.GetChild(0).renderer;
		_push.enabled = false;
		renderer.enabled = false;
	}
	
	void OnMouseEnter () {
		renderer.enabled = true;
	}
	
	void OnMouseExit () {
		renderer.enabled = false;
	}
	
	void OnMouseDown () {
		StartCoroutine(PlaySound.PlayTestSound("S25_statue01"));
		
		_push.enabled = true;
		collider.enabled = false;
		controller.TileAction(this);
	}
	
	public void ResetTile () {
		collider.enabled = true;
		_push.enabled = false;
	}
}
