using UnityEngine;

/// <summary>
/// Hover highlight is this object's own renderer; the first child's renderer is the normal sprite,
/// hidden by Push(false) while the ball moves.
/// </summary>
public class L31_Button : MonoBehaviour 
{
	public L31_Controller controller;
	public ButtonType type;
	
	private Renderer _normal;
	
	private void Start()
	{
		_normal = transform.GetChild(0).renderer;
		renderer.enabled = false;
	}
	
	private void OnMouseEnter()
	{
		renderer.enabled = true;
	}
	
	public void OnMouseExit()
	{
		renderer.enabled = false;
	}
	
	/// <summary>
	/// Hiding the highlight before notifying the controller keeps it from staying lit while input
	/// is blocked during the move.
	/// </summary>
	private void OnMouseDown()
	{
		renderer.enabled = false;
		controller.ButtonPress(this);
		
		StartCoroutine(PlaySound.PlayTestSound("S31_button01"));
	}
	
	public void Push(bool showNormal)
	{
		_normal.enabled = showNormal;
	}
	
	public enum ButtonType
	{
		Left, Right, Up, Down
	}
}
