/*
 * Fills its TextMesh with localized string _id. When _strLength is positive, StringUtil word-wraps
 * the text at that length; otherwise it is left unwrapped.
 */
using System.Text;
using UnityEngine;

public class TextMeshValue : MonoBehaviour
{
	public int _id;
	public int _strLength;

	// Use this for initialization
	void Start()
	{
		TextMesh textMesh = GetComponent<TextMesh>();
		string text = Services.Localizator.GetString(_id);

		if (_strLength > 0)
			textMesh.text = StringUtil.WordWrap(text, _strLength);
		else
			textMesh.text = text;
	}
}
