/*
 * Sets the text and a two-tone colour on an exSpriteFont. "Red" or "Black" gives a
 * half-transparent bottom and an opaque top. Any other name keeps RGB at zero, which is black.
 */
using UnityEngine;

public class TextLabelCompose : MonoBehaviour {
	exSpriteFont _label;

	// Use this for initialization
	void Start () {
		this._label = this.GetComponent<exSpriteFont>();
	}
	
	public void SetLabelText(string text) {
		_label.text = text;
		
	}
	
	public void SetLabelColor(string color) {
		Color c= new Color();
		switch (color ){
			case "Red":
				c.b = 0.0f;
				c.g = 0.0f;
				c.r = 1.0f;
				break;
			case "Black":
				c.b = 0.0f;
				c.g = 0.0f;
				c.r = 0.0f;
				break;
		}
		c.a = 0.5f;

		_label.botColor = new Color( c.r, c.g, c.b, c.a);
		c.a = 1.0f;
		_label.topColor = new Color( c.r, c.g, c.b, c.a);
	}

}
