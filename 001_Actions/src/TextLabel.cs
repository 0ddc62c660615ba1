/*
 * Sets the attached SpriteText once, at start, to the localized string for _textID. The string is
 * word-wrapped to _stringWidth when that value is zero or more.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteText))]
public class TextLabel : MonoBehaviour
{
    private SpriteText _spriteText;
	
	[SerializeField]
	private StringID _textID;
	
	[SerializeField]
	private int _stringWidth = -1;
	
	public StringID TextID
	{
	    get { return _textID; }
		set { _textID = value; }
	}
	
    private void Start()
    {
        _spriteText = GetComponent<SpriteText>();        
		var stringVal = Services.Localizator.GetString(_textID);
		
		// The default of -1 leaves the string unwrapped.
		if (_stringWidth > -1) 
		    _spriteText.Text = StringUtil.WordWrap(stringVal, _stringWidth);
		else
			_spriteText.Text = stringVal;
    }
}
