/*
 * On wake, instantiates a text mesh prefab as a child, fills it with a localized string looked up
 * by unit and line, and tints it.
 */
using UnityEngine;

public class Label : MonoBehaviour
{
  [SerializeField] protected GameObject _textMesh;
  [SerializeField] protected StringID _textID;
  [SerializeField] protected Color _textColor = Color.white;

  private void Awake()
  {
    if(_textMesh != null && !_textID.empty)
    {
      GameObject label = (GameObject)Instantiate(_textMesh);
      label.name = name + "_text";
      label.GetComponent<TextMesh>().text = Services.Localizator.GetString(_textID.unit, _textID.line);
      label.transform.parent = transform;
      label.renderer.material.color = _textColor;
	
      // The text sits at local z -1; a box collider with a nonzero center moves x and y onto it,
      // e.g. center (10, 5, 0) gives (10, 5, -1).
      Vector3 textPosition = Vector3.forward * -1.0f;
      var box = GetComponent<BoxCollider>();
      if(box != null && box.center != Vector3.zero)
      {
        textPosition = new Vector3(box.center.x, box.center.y, -1.0f);
        print(textPosition);
      }
      label.transform.localPosition = textPosition;
    }
  }
}
