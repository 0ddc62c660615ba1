/*
 * Shows the localized string for labelData's unit and line on this object's TextMesh, wrapped by
 * StringUtil.WordWrap at LengthStr.
 */
using UnityEngine;

/// <summary>
/// Mess diary.
/// </summary>
[RequireComponent(typeof(TextMesh))]
public class MessDiary : MonoBehaviour 
{
    public StringID labelData;
    public int LengthStr = 12;

	private void Start () 
	{
		TextMesh tm = transform.GetComponent<TextMesh>();
		tm.text = StringUtil.WordWrap(Services.Localizator.GetString(labelData.unit, labelData.line), LengthStr);
	}
}
