/*
 * Shows an overlay renderer only while the mouse is over this object's collider; the overlay
 * starts hidden.
 */
using UnityEngine;

public class Hightlight : MonoBehaviour 
{
	public Renderer _lightOver;
	
	private void Start()
	{
		_lightOver.enabled = false;
	}
	
	private void OnMouseEnter()
	{
		_lightOver.enabled = true;
	}
	
	private void OnMouseExit()
	{
		_lightOver.enabled = false;
	}
}
