/*
 * Pulses a sprite font's outline. Breath turns the outline on and widens it linearly from 0 to 1.5
 * in half a second, then BreathOut narrows it back to 0 over one second and turns it off.
 */
using UnityEngine;

/**
 * Component that makes the outline of a sprite font pulse.
 */
public class OutLineBreath : MonoBehaviour {
    private exSpriteFont _font;

    /**
     * Gets the sprite font of this object.
     */
    private void Start() {
        _font = GetComponent<exSpriteFont>();
    }

    /**
     * Grows the outline, then shrinks it again.
     */
    private void Breath() {
        _font.useOutline = true;
        // Stopping tweens on this object first keeps a new pulse from fighting one still running.
        iTween.Stop(this.gameObject);
        iTween.ValueTo(this.gameObject, iTween.Hash(
            "from", 0, "to", 1.5f,
            "time", .5f,
            "easetype", iTween.EaseType.linear,
            "onupdate", (System.Action<System.Object>)((newVal) => {
                _font.outlineWidth = (float) newVal;
            }),
            "oncomplete", (System.Action<System.Object>)((x) => {
                BreathOut();
            })
        ));
    }

    private void BreathOut() {
        iTween.Stop(this.gameObject);
        iTween.ValueTo(this.gameObject, iTween.Hash(
            "from", 1.5f, "to", 0,
            "time", 1f,
            "easetype", iTween.EaseType.linear,
            "onupdate", (System.Action<System.Object>)((newVal) => {
                _font.outlineWidth = (float) newVal;
            }),
            "oncomplete", (System.Action<System.Object>)((x) => {
                // The outline is switched off only after the width has reached 0.
                _font.useOutline = false;
            })
        ));
    }
}
