// Stand-in for EZ GUI's controls (AutoSpriteControlBase, UIButton, UIRadioBtn, UIStateToggleBtn, UISlider; the plug-in cannot be had): state, text and input delegates fed by the engine's mouse messages on the control's collider.
using System;
using UnityEngine;

/// <summary>
/// Turns the mouse messages that the engine sends to a control's collider into input events.
/// AutoSpriteControlBase tracks whether the control is pressed and whether it was released over
/// itself, and builds one POINTER_INFO for each message. The subclass's OnInput runs only while the
/// control is enabled, and the event then goes to all the added delegates. A release over the
/// control gives RELEASE and then TAP; a release elsewhere gives RELEASE_OFF. The subclasses then
/// set their button state, radio value, toggle index or slider value, and call their named method.
/// </summary>
public struct POINTER_INFO
{
    public enum INPUT_EVENT
    {
        NO_CHANGE,
        PRESS,
        RELEASE,
        TAP,
        MOVE,
        MOVE_OFF,
        RELEASE_OFF,
        DRAG
    }

    public INPUT_EVENT evt;
}

public delegate void EZInputDelegate(ref POINTER_INFO ptr);

public abstract class AutoSpriteControlBase : SpriteBase
{
    public SpriteText spriteText;

    [SerializeField]
    protected bool m_controlIsEnabled = true;

    private EZInputDelegate _inputDelegate;
    private bool _pressed;
    private bool _releasedOver;

    // A disabled control still reports its input to the delegates but does not act on it.
    public bool controlIsEnabled
    {
        get { return m_controlIsEnabled; }
        set { m_controlIsEnabled = value; }
    }

    public void AddInputDelegate(EZInputDelegate del)
    {
        _inputDelegate += del;
    }

    // The engine's mouse dispatch sends these to the collider under the mouse.
    protected void OnMouseEnter()
    {
        if (!_pressed)
        {
            Raise(POINTER_INFO.INPUT_EVENT.MOVE);
        }
    }

    protected void OnMouseExit()
    {
        if (!_pressed)
        {
            Raise(POINTER_INFO.INPUT_EVENT.MOVE_OFF);
        }
    }

    protected void OnMouseDown()
    {
        _pressed = true;
        Raise(POINTER_INFO.INPUT_EVENT.PRESS);
    }

    protected void OnMouseDrag()
    {
        if (_pressed)
        {
            Raise(POINTER_INFO.INPUT_EVENT.DRAG);
        }
    }

    // As Unity does, OnMouseUpAsButton (released over the control) comes before OnMouseUp.
    protected void OnMouseUpAsButton()
    {
        _releasedOver = true;
    }

    protected void OnMouseUp()
    {
        _pressed = false;
        if (_releasedOver)
        {
            _releasedOver = false;
            Raise(POINTER_INFO.INPUT_EVENT.RELEASE);
            Raise(POINTER_INFO.INPUT_EVENT.TAP);
        }
        else
        {
            Raise(POINTER_INFO.INPUT_EVENT.RELEASE_OFF);
        }
    }

    private void Raise(POINTER_INFO.INPUT_EVENT evt)
    {
        var ptr = new POINTER_INFO();
        ptr.evt = evt;
        if (m_controlIsEnabled)
        {
            OnInput(ref ptr);
        }
        if (_inputDelegate != null)
        {
            _inputDelegate(ref ptr);
        }
    }

    protected abstract void OnInput(ref POINTER_INFO ptr);

    // The control's method, called by name (any access level) on the script the scene names.
    protected void InvokeMethod(MonoBehaviour script, string method, float delay)
    {
        if (script != null && !string.IsNullOrEmpty(method))
        {
            script.Invoke(method, delay);
        }
    }
}

public class UIButton : AutoSpriteControlBase
{
    public enum CONTROL_STATE
    {
        NORMAL,
        OVER,
        ACTIVE,
        DISABLED
    }

    public MonoBehaviour scriptWithMethodToInvoke;
    public string methodToInvoke = "";
    public POINTER_INFO.INPUT_EVENT whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;
    public float delay;

    private CONTROL_STATE _state = CONTROL_STATE.NORMAL;

    public CONTROL_STATE controlState
    {
        get { return m_controlIsEnabled ? _state : CONTROL_STATE.DISABLED; }
    }

    protected override void OnInput(ref POINTER_INFO ptr)
    {
        switch (ptr.evt)
        {
            case POINTER_INFO.INPUT_EVENT.MOVE:
            case POINTER_INFO.INPUT_EVENT.RELEASE:
            case POINTER_INFO.INPUT_EVENT.TAP:
                _state = CONTROL_STATE.OVER;
                break;
            case POINTER_INFO.INPUT_EVENT.PRESS:
                _state = CONTROL_STATE.ACTIVE;
                break;
            case POINTER_INFO.INPUT_EVENT.MOVE_OFF:
            case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
                _state = CONTROL_STATE.NORMAL;
                break;
        }
        if (ptr.evt == whenToInvoke)
        {
            InvokeMethod(scriptWithMethodToInvoke, methodToInvoke, delay);
        }
    }
}

// Radio buttons with the same radioGroup under the same parent form one group: one is on.
public class UIRadioBtn : AutoSpriteControlBase
{
    public int radioGroup;
    public MonoBehaviour scriptWithMethodToInvoke;
    public string methodToInvoke = "";

    [SerializeField]
    protected bool btnValue;

    public bool Value
    {
        get { return btnValue; }
        set
        {
            btnValue = value;
            if (!value || gameObject == null)
            {
                return;
            }
            foreach (UIRadioBtn other in FindObjectsOfType(typeof(UIRadioBtn)))
            {
                if (other != this && other.radioGroup == radioGroup && other.transform.parent == transform.parent)
                {
                    other.btnValue = false;
                }
            }
        }
    }

    protected override void OnInput(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            Value = true;
            InvokeMethod(scriptWithMethodToInvoke, methodToInvoke, 0f);
        }
    }
}

// A tap moves to the next state (wrapping); the states are named as the scene names them.
public class UIStateToggleBtn : AutoSpriteControlBase
{
    public string[] stateNames = { "Unchecked", "Checked" };
    public MonoBehaviour scriptWithMethodToInvoke;
    public string methodToInvoke = "";
    public POINTER_INFO.INPUT_EVENT whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;
    public float delay;

    [SerializeField]
    protected int curStateIndex;

    public string StateName
    {
        get { return stateNames[curStateIndex]; }
    }

    public void SetToggleState(string stateName)
    {
        int index = Array.IndexOf(stateNames, stateName);
        if (index >= 0)
        {
            curStateIndex = index;
        }
    }

    protected override void OnInput(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            curStateIndex = (curStateIndex + 1) % stateNames.Length;
        }
        if (ptr.evt == whenToInvoke)
        {
            InvokeMethod(scriptWithMethodToInvoke, methodToInvoke, delay);
        }
    }
}

// Value 0..1 from the mouse's x across the slider's collider, on press and drag, sent to its method.
public class UISlider : AutoSpriteControlBase
{
    public MonoBehaviour scriptWithMethodToInvoke;
    public string methodToInvoke = "";

    [SerializeField]
    protected float m_value;

    public float Value
    {
        get { return m_value; }
        set { m_value = Math.Max(0f, Math.Min(1f, value)); }
    }

    protected override void OnInput(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.PRESS && ptr.evt != POINTER_INFO.INPUT_EVENT.DRAG)
        {
            return;
        }
        var box = GetComponent<Collider>();
        if (box == null || Camera.main == null)
        {
            return;
        }
        Vector3 min, max;
        box.WorldBox(out min, out max);
        Vector3 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (max.x > min.x)
        {
            Value = (mouse.x - min.x) / (max.x - min.x);
            if (scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
            {
                scriptWithMethodToInvoke.SendMessage(methodToInvoke, Value);
            }
        }
    }
}
