/*
 * Turns the outline of the sibling exSpriteFont on or off. The font is looked up in Start, so both
 * toggles need Start to have run first.
 */
using UnityEngine;

[RequireComponent(typeof(exSpriteFont))]
public class ExFontHandler : MonoBehaviour 
{
	private exSpriteFont _font;

	void Start()
	{
		_font = GetComponent<exSpriteFont>();
	}

	void ActivateOutline()
	{
		_font.useOutline = true;
	}
	
	void DeactivateOutline()
	{
		_font.useOutline = false;
	}
}
