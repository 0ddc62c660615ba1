using System;
using System.Collections;
using Actions;
using HutongGames.PlayMaker;
using UnityEngine;

/// <summary>
/// A kinematic, gravity-free rigidbody plus a box collider let the tool receive OnMouse events
/// without being moved by physics.
/// </summary>
[RequireComponent(typeof (Rigidbody))]
[RequireComponent(typeof (BoxCollider))]
public class Tool : CoreTool
{
    public enum State
    {
        Normal, //#перешли в нормальное состояние
        Taken, //#взяли предмет
        Released, //#опустили предмет в инвентарь
        Up, //#подняли предмет в руку
    }

    public enum ToolType
    {
        Wood,
        Stone,
        Metal,
        Glass,
        Paper,
        Other //#для предметов не имеющих выше перечисленные материалы
    }

    private UIStateToggleBtn _toggle;

    /// <summary>
    /// Shared by all tools and filled by the first one to wake.
    /// </summary>
    private static IHUD _hud = null;

    protected bool _isUp;

    [SerializeField] protected bool _isTakable = true;

    [SerializeField] protected Vector2 _handOffset;

    public GameObject HighLightEffect;
    [SerializeField] protected State _state;
    [SerializeField] protected ToolType _type = ToolType.Other;

    private Vector3 _currentScale;
    private float _z;
    private bool _mouseOver;

    public bool CanUseDropButton = true;
    private float _growBy = 0.13f;

    /// <summary>
    ///     Tool takable flag.
    /// </summary>
    public bool IsTakable
    {
        get { return _isTakable; }
    }

    /// <summary>
    ///     Mouse over the tool flag.
    /// </summary>
    public bool MouseOver
    {
        get { return _mouseOver; }
        set { _mouseOver = value; }
    }

    /// <summary>
    ///     Current state of th tool.
    /// </summary>
    public State state
    {
        get { return _state; }

        set
        {
            _state = value;
            if (this != null)
            {
                // Starts the coroutine whose method name matches the enum value, so Taken,
                // Released, Normal and Up must keep the same names as the State members. The this
                // != null check skips this once the Unity object has been destroyed.
                StartCoroutine(_state.ToString());
            }
        }
    }

    /// <summary>
    ///     Material/type of the tool.
    /// </summary>
    public ToolType toolType
    {
        get { return _type; }

        set
        {
            _type = value;
            if (this != null)
            {
                // Runs a coroutine named after the ToolType value. No coroutine with a material
                // name is shown, so renaming a material member affects only this lookup.
                StartCoroutine(_type.ToString());
            }
        }
    }

    /// <summary>
    ///     Taken event.
    /// </summary>
    public event Handler onTaken;

    /// <summary>
    ///     Released event.
    /// </summary>
    public event Handler onReleased;

    /// <summary>
    ///     Removed from inventory event.
    /// </summary>
    public event Handler onRemoved;

    /// <summary>
    ///     Save object's data into the hashtable.
    /// </summary>
    /// <param name="sdm">Hashtable to save data in.</param>
    protected override void OnSaving(Hashtable sdm)
    {
        // Only the state is saved. Position and parenting come back through the base class and the
        // inventory.
        sdm["_state"] = _state;
    }


    /// <summary>
    ///     Called on Awake.
    /// </summary>
    /// <param name="sdm">An hashtable with saved state or null.</param>
    protected override void OnAwake(Hashtable sdm)
    {
        if (_hud == null)
        {
            _hud = Services.HUD;
        }
        
        _toggle = GetComponent<UIStateToggleBtn>();
        if (_toggle != null)
        {
            _toggle.controlIsEnabled = false;
        }
    }

    /// <summary>
    ///     Called on Start.
    /// </summary>
    /// <param name="sdm">An hashtable with saved state or null.</param>
    protected override void OnStart(Hashtable sdm)
    {
        base.OnStart(sdm);
        if (sdm != null)
        {
            // Assigning through the property, not the field, restarts the state coroutine chain,
            // so a saved Taken state moves on to Up.
            state = (State) sdm["_state"];
        }
        rigidbody.useGravity = false;
        rigidbody.isKinematic = true;
        // Scale and depth are captured once here. The hover effect grows from them and shrinks
        // back to them, so changing localScale elsewhere after Start would leave the hover
        // drifting.
        _currentScale = transform.localScale;
        _z = transform.localPosition.z;
    }

    /// <summary>
    ///     Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    private void Update()
    {
        if (_isUp)
        {
            if (_isTakable)
            {
                //#начинаем перетаскивание предмета
                Vector3 pos = _hud.Camera.ScreenToWorldPoint(Input.mousePosition);
                // The hand offset shifts the item away from the cursor hotspot. The z value is
                // kept so the item stays on the depth set by Take.
                pos += (Vector3) _handOffset;
                pos.z = transform.position.z;
                transform.position = pos;
                HideLabel();
            }

            if (CanUseDropButton && Input.GetMouseButtonDown(1))
            {
                //#после нажатия на правую кнопку мыши, возвращаем предмет в инветарь
                _mouseOver = false;
                // A non-takable tool in the up state hands the right-click release to whichever
                // tool is currently held.
                if (!_isTakable && Inventory.takenTool != null)
                {
                    StartCoroutine(Inventory.takenTool.Release());
                }
                else
                {
                    StartCoroutine(Release());
                }
            }
        }
    }

    /// <summary>
    ///     OnMouseDown is called when the user has pressed the mouse
    ///     button while over the GUITexture or GUIText.
    /// </summary>
    private void OnMouseDown()
    {
        if (enabled)
        {
            if (_isTakable)
            {
                //#если предмет еще не взяли
                if (!_isUp)
                {
                    if (Inventory.takenTool == null)
                    {
                        Take();
                    }
                    else if (state == State.Normal)
                    {
                        Swap(Inventory.takenTool);
                    }
                }
            }
            if (_textLabel != null)
            {
                HideLabel();
            }
        }
    }

    /// <summary>
    ///     Take the tool.
    /// </summary>
    public void Take()
    {
        if (_isTakable)
        {
            //#берем предмет
            HideLabel();
            StartCoroutine(PlaySound.PlayTestSound(TakeSound()));
            if (!Services.SaveLoad.CurrentProfile.IsSystemCursor)
            {
                Services.Cursor.Icon = CursorIcon.Arrow;
            }
            // The held item is moved to Ignore Raycast so that mouse events reach the objects
            // underneath it.
            gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
            // The z scale is set to zero, which flattens the held item. Release and ToolTeleport
            // are expected to restore its scale.
            transform.localScale = new Vector3(0.5f, 0.5f, 0);
            // Pulls the item 10 units toward the camera so it draws in front of the scene while it
            // is dragged.
            transform.position += new Vector3(0, 0, -10f);
            transform.parent = null;
            Inventory.takenTool = this;
            HUD.QuestDevice.InventoryHandle.InvokerManager.GetInstance.Tell(this);
            if (onTaken != null)
            {
                EventExtensions.Fire(onTaken, gameObject, EventArgs.Empty);
            }
            //#если в каменном объекте лежал такой же предмет, то после взятия он повторно намечается для взятия а нужно сбросить его
            if (Services.HUD.TabInventory.TakenObject != null && Services.HUD.TabInventory.TakenObjectFsm != null)
            {
                FsmStateAction[] actions = Services.HUD.TabInventory.TakenObjectFsm.ActiveState.Actions;
                foreach (FsmStateAction action in actions)
                {
                    if (action.GetType().Name == "UseObject")
                    {
                        ((UseObject) action).OnRightMouseDown();
                        break;
                    }
                }
            }
        }
        // These two lines run even when the tool is not takable, so a non-takable tool still
        // enters the up state and follows the right-click release path in Update.
        _isUp = true;
        state = State.Taken;
    }

    /// <summary>
    ///     Return the tool to the inventory.
    /// </summary>
    public void ReturnToInventory()
    {
        StartCoroutine(Release());
    }

    /// <summary>
    ///     Release the tool.
    /// </summary>
    /// <returns>Enumerator</returns>
    public IEnumerator Release(float timeDelay = 0, bool swap = false)
    {
        // The delay runs before any state change, so the tool stays held for the whole delay.
        yield return new WaitForSeconds(timeDelay);
        //#опускаем предмет в инвентарь

        _mouseOver = false;
        _isUp = false;
        //#больше не взят в руку
        if (!swap)
        {
            Inventory.takenTool = null;
        }
        if (!Services.SaveLoad.CurrentProfile.IsSystemCursor)
        {
            Services.Cursor.Icon = CursorIcon.Arrow;
        }

        // Waits for the fly-back animation to finish before snapping the position and raising
        // onReleased.
        yield return StartCoroutine(Services.HUD.TabInventory.ToolTeleport(gameObject, null, null, null));

        if (state != State.Released)
        {
            // The tool snaps back to its origin only if it was not already released. A second
            // release in a row leaves its position alone.
            transform.localPosition = _localOrigin;
        }
        state = State.Released;
        if (onReleased != null)
        {
            EventExtensions.Fire(onReleased, gameObject, EventArgs.Empty);
        }
    }

    /// <summary>
    ///     Remove the tool from inventory.
    /// </summary>
    /// <param name="destroy">Destroy the tool flag.</param>
    public void Remove(bool destroy)
    {
        _inventory.RemoveTool(this, destroy, true);
        EventExtensions.Fire(onRemoved, gameObject, EventArgs.Empty);
    }

    /// <summary>
    /// Removes the tool without destroying it. Both Remove overloads and Delete fire onRemoved
    /// without a null check, so that event needs at least one subscriber.
    /// </summary>
    public void Remove()
    {
        _inventory.RemoveTool(this, false, true);
        EventExtensions.Fire(onRemoved, gameObject, EventArgs.Empty);
    }

    /// <summary>
    ///     Delete the tool.
    /// </summary>
    public void Delete()
    {
        _inventory.RemoveTool(this, true, true);
        EventExtensions.Fire(onRemoved, gameObject, EventArgs.Empty);
    }

    public void HighLight()
    {
        var effectObj = ((GameObject) Instantiate(HighLightEffect));
        effectObj.transform.parent = transform;
        // The highlight is placed in the tool's local space, offset 10 up and 20 deep. A new
        // effect is created on every call.
        effectObj.transform.localPosition = new Vector3(0, 10, 20);
        
    }

    private void Swap(Tool tool)
    {
        if (tool.IsTakable && _isTakable)
        {
            // Passing swap = true keeps Inventory.takenTool pointing at this tool, which Take sets
            // in the same frame.
            StartCoroutine(tool.Release(0, true));
            Take();
        }

    }

    private void OnMouseOver()
    {
        // The hover grow effect runs only on a free, resting tool with no label shown and no item
        // in hand.
        if (!enabled || Inventory.takenTool != null || transform.localPosition != _localOrigin || _textLabel != null)
        {
        //#если выключен или если выбран предмет, или положение не исходное - отменяем действия
            return;
        }
        if (!_mouseOver)
        {
            Vector3 pos = transform.localPosition;
            // Moves the item 0.1 closer to the camera while it is hovered, then grows it by
            // _growBy, which is 0.13 on each axis. For a scale of 1 this gives 1.13. ShowLabel
            // runs once the 0.1 s tween finishes.
            pos.z = _z - 0.1f;
            transform.localPosition = pos;
            iTween.ScaleTo(gameObject, iTween.Hash("x", _currentScale.x + _growBy,
                                                   "y", _currentScale.y + _growBy,
                                                   "z", _currentScale.z + _growBy,
                                                   "time", 0.1f,
            "oncomplete", "ShowLabel"));
            _mouseOver = true;
        }
    }

    private void OnMouseEnter()
    {
        if (enabled && !Services.SaveLoad.CurrentProfile.IsSystemCursor)
        {
            Services.Cursor.Icon = CursorIcon.Hand;
        }
    }

    private void OnMouseExit()
    {
        if (enabled)
        {
            HideLabel();
            if (!Services.SaveLoad.CurrentProfile.IsSystemCursor)
            {
                Services.Cursor.Icon = CursorIcon.Arrow;
            }
            // A takable tool held in the hand keeps its drag scale and depth when the cursor
            // leaves it.
            if (!_isUp || !_isTakable)
            {
                _mouseOver = false;
                Vector3 pos = transform.localPosition;
                pos.z = _z;
                transform.localPosition = pos;
                iTween.ScaleTo(gameObject, iTween.Hash("x", _currentScale.x,
                                                       "y", _currentScale.y,
                                                       "z", _currentScale.z,
                                                       "time", 0.25f));
            }
        }
    }

    /// <summary>
    /// Each state coroutine waits one frame before moving on. The chains are Taken to Up and
    /// Released to Normal.
    /// </summary>
    private IEnumerator Taken()
    {
        yield return null;

        if (_isTakable && !Services.SaveLoad.CurrentProfile.IsSystemCursor)
        {
            Services.Cursor.Icon = CursorIcon.Arrow;
        }

        state = State.Up;
    }

    private IEnumerator Released()
    {
        yield return null;

        state = State.Normal;
    }

    private IEnumerator Normal()
    {
        yield return null;
    }

    private IEnumerator Up()
    {
        yield return null;
    }

    /// <summary>
    /// Returns the name of the pickup clip for the material. The switch covers every ToolType, so
    /// the empty default never reaches the caller.
    /// </summary>
    public string TakeSound()
    {
        var soundName = string.Empty;

        switch (_type)
        {
            case ToolType.Wood:
                soundName = "menusnd_03";
                break;
            case ToolType.Metal:
                soundName = "menusnd_04";
                break;
            case ToolType.Paper:
                soundName = "menusnd_05";
                break;
            case ToolType.Stone:
                soundName = "menusnd_06";
                break;
            case ToolType.Glass:
                soundName = "menusnd_07";
                break;
            case ToolType.Other:
                soundName = "menusnd_08";
                break;
        }

        return soundName;
    }
}
