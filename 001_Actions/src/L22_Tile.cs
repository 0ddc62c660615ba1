/*
 * One cup holding gold up to capacity, with a win target. Hovering shows onLight, a click goes to
 * the controller, and Reset restores the gold value cached in Start.
 */
using UnityEngine;

public class L22_Tile : MonoBehaviour {
	
	public L22_Controller controller;
	
	public int gold;
	public int capacity;
	public int win = 4;
	
	public GameObject gold1;
	public GameObject gold2;
	
	public Renderer active;
	public Renderer onLight;
	
	public L22_Digits digits;
	
	private int _initGold;
	
	void Start () {
		_initGold = gold;
		active.enabled = false;
		onLight.enabled = false;
	}
	
	void OnMouseEnter() {
		onLight.enabled = true;
	}
	
	void OnMouseExit() {
		onLight.enabled = false;
	}
	
	void OnMouseDown() {		
		controller.CupAction(this);
	}
	
	public void Reset()
	{
		gold = _initGold;
		active.enabled = false;
		onLight.enabled = false;
	}
	
}
