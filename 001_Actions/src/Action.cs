/*
 * Base for actions that raise onDone with their result and can be switched on and off. The active
 * flag drives the component's enabled state once _started is set. It is saved and restored through
 * the state hashtable together with the renderer's visibility.
 */
using System.Collections;
using MyEvent;
using UnityEngine;

public abstract class Action : Serializable
{
    public event Handler<ActionResult> onDone;
    protected bool _active = true;

    public bool active
    {
        get { return _active; }
        set
        {
            _active = value;
            if (this != null && _started)
                enabled = value;
        }
    }

    protected void OnDone(bool result)
    {
        // Handlers run while active still reads true; it is cleared only after they return.
        onDone.Fire(gameObject, new ActionResult(this, result));
        active = false;
    }

    protected new void Awake()
    {
        base.Awake();
        _active = false;
    }

    protected new void Start()
    {
        base.Start();
        enabled = _active;
    }

    protected override void OnSaving(Hashtable sdm)
    {
        sdm["_active"] = _active;
        if (renderer != null)
            sdm["renderer.enabled"] = renderer.enabled;
    }

    protected override void OnAwake(Hashtable sdm)
    {
        if (sdm != null)
        {
            _active = (bool) sdm["_active"];
            if (renderer != null)
                renderer.enabled = (bool) sdm["renderer.enabled"];
        }
    }
}
