/*
 * One grid cell whose _TintColor alpha shows its state: 0 is hidden, 0.2 is a move target and 0.5
 * is under the cursor. Clicking an enabled cell asks the controller to move the selected block
 * there.
 */
using UnityEngine;

public class L19_Cell : MonoBehaviour {

	public bool isFree = true;
	public int row;
	public int col;
	
	public L19_Controller controller;

	void Start () {
		SetAlpha(0f);
		collider.enabled = false;
	}
	public void SetCell(bool free) {
		isFree = free;
		// A cell can be clicked only while it is free.
		collider.enabled = isFree;
		SetAlpha(isFree? 0.2f:0f);
	}
	void OnMouseDown() {
		controller.MoveBlock(row, col);
	}
	
	void OnMouseEnter() {
		SetAlpha(0.5f);
	}
	
	void OnMouseExit() {
		SetAlpha(collider.enabled ? 0.2f:0f);
	}
	
	public void Enable(bool enable) {
		collider.enabled = enable;
		SetAlpha(collider.enabled ? 0.2f:0f);
	}
	public void SetAlpha(float alpha) {
		Color tint = renderer.material.GetColor("_TintColor");
		tint.a = alpha;
		renderer.material.SetColor("_TintColor", tint);
	}
	
	public void Reset()
	{
		Start();
		isFree = true;
	}
}
