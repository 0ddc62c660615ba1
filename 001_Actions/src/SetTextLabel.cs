/*
 * Fills the required exSpriteFont's text once in Awake from the localised string for textID, and
 * replaces it on each UpdateMess call. Both word-wrap to _stringWidth unless that width is
 * negative.
 */
using UnityEngine;

[RequireComponent(typeof (exSpriteFont))]
[AddComponentMenu("GameLogic/SetTextLabel")]
public class SetTextLabel : MonoBehaviour
{
    private exSpriteFont _label;

    [SerializeField]
    private StringID _textID = new StringID("label", string.Empty);

    [SerializeField]
    private int _stringWidth = 20;

    /// <summary>
    /// Setting textID after Awake does not refresh the label, since the text is read only in Awake.
    /// </summary>
    public StringID textID
    {
        get { return _textID; }
        set { _textID = value; }
    }

    private void Awake()
    {
        _label = GetComponent<exSpriteFont>();
        string text = Services.Localizator.GetString(_textID);
        if (_stringWidth > -1)
            _label.text = StringUtil.WordWrap(text, _stringWidth);
        else
            _label.text = text;
    }

    public void UpdateMess(string mess)
    {
        if (_stringWidth > -1)
            _label.text = StringUtil.WordWrap(mess, _stringWidth);
        else
            _label.text = mess;
    }
}
