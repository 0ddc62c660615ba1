using UnityEngine;

public class ExSpriteFontLocalized : MonoBehaviour 
{
	public string unit;
	public string messageId;
	
	// Use this for initialization
	void Start () 
	{
		var label = GetComponent<exSpriteFont>();
		// The text is looked up once at Start, so later changes to unit or messageId have no
		// effect.
		label.text = Services.Localizator.GetString(unit, messageId);
		label.Commit();
	}
	
	// Update is called once per frame
	void Update () 
	{	
	}
}
