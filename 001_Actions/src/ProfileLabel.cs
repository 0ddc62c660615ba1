using UnityEngine;
using System;

/**
 * Selectable label showing a profile name.
 */
public class ProfileLabel : MonoBehaviour {
    TextMesh _textMesh;

    public event Handler onSelect;

    /** 
     * Gets the textmesh of the label.
     */
    private void Awake() {
        _textMesh = GetComponent<TextMesh>();
    }

    /**
     * Sets name to the textmesh of label.
     * 
     * @param title The name of label.
     */
    public void SetName(string title) {
        _textMesh.text = title;
    }

    /**
     * Selects the label on mouse down.
     */
    public void OnMouseDown() {
        // A disabled label ignores clicks, so the owner can lock selection by disabling the
        // component.
        if(enabled == true) onSelect.Fire(this.gameObject, EventArgs.Empty);
    }
}
