/*
 * A clickable switch that OnAwake starts disabled. It fires onSwitchedOn on mouse release only
 * while enabled, and its particle emitter emits exactly while the component is enabled.
 */
using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class Switch : Serializable {
    [SerializeField]
    private ParticleEmitter _emitter;

    public event Handler onSwitchedOn;

    protected override void OnAwake(Hashtable sdm) {
        enabled = false;
    }

    void OnMouseUp() {
        if (enabled) {
            EventExtensions.Fire(onSwitchedOn, gameObject, EventArgs.Empty);
        }
    }

    void OnEnable() {
        if (_emitter != null) {
            _emitter.emit = true;
        }
    }

    void OnDisable() {
        if (_emitter != null) {
            _emitter.emit = false;
        }
    }
}
