/*
 * On Awake, the inspector string textS is copied into the required exSpriteFont's text, and TxtS
 * can replace it later.
 */
using UnityEngine;



[RequireComponent(typeof(exSpriteFont))]
public class paper_label_code : MonoBehaviour
{
	public string textS = string.Empty;
		
	// Use this for initialization
	void Awake ()
	{
		TxtS(textS);
	}
	
	public void TxtS(string textstr){
		exSpriteFont label = GetComponent<exSpriteFont>();
		
			label.text = textstr;
	}
}
