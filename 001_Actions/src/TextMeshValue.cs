using System.Text;
using UnityEngine;

public class TextMeshValue : MonoBehaviour
{
	public int _id;
	public int _strLength;

	// Use this for initialization
	void Start()
	{
		TextMesh _textMesh = GetComponent<TextMesh>();
		string _str = Services.Localizator.GetString(_id);

		// A length of zero or below leaves the text unwrapped.
		if (_strLength > 0)
			_textMesh.text = StringUtil.WordWrap(_str, _strLength);
		else
			_textMesh.text = _str;
	}
}
