/*
 * Handles one draggable piece of the grid-packing puzzle. The player clicks the piece, carries it
 * on the GUI camera, rotates it with right click or Space, and clicks again to install it over
 * free slots of the shared QuadBox grid. A per-frame state switch drives this. A static current
 * item limits carrying to one piece, and picking up another drops the first back to its start.
 * While the piece is carried, CheckPosition tests whether its width-by-height block at the hovered
 * slot is inside the grid and free. Installing takes those slots, ApplyGravity drops the piece as
 * far down as it can go, and a full grid sets the victory flag in the save profile.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(BoxCollider))]
public class QuadBoxItem : MonoBehaviour
{
    /// <summary>
    /// Flying covers the time ApplyGravity runs and the piece animates; input is ignored then.
    /// InstalledHard also ignores input.
    /// </summary>
    public enum State { Idle, Taken, InstalledSoft, InstalledHard, Flying };

    /// <summary>
    /// Defaults to Idle, the first enum value.
    /// </summary>
    private State _state;

    private Vector3 _initialPosition;
    private Quaternion _initialRotation;

    [SerializeField]
    private int _width;
    [SerializeField]
    private int _height;

    /// <summary>
    /// Top-left slot under the piece. CheckPosition sets it, and ApplyGravity moves it down.
    /// </summary>
    private QuadBoxSlot _currentSlot;
    private Vector3 _lastPosition;

    /// <summary>
    /// True only when the block at _currentSlot is inside the grid and free. Install runs only
    /// then.
    /// </summary>
    private bool _isEmpty;
    private bool _isRotated;

    /// <summary>
    /// The single carried piece shared by all items, or null when none is carried.
    /// </summary>
    private static QuadBoxItem _currentItem;

    /// <summary>
    /// True while the piece sits at its start outside the grid. Picking it up then only resets
    /// rotation instead of freeing slots.
    /// </summary>
    private bool _isOut = true;

    void Awake()
    {
        _initialPosition = transform.position;
        _initialRotation = transform.rotation;
        ((BoxCollider)collider).size = new Vector3(QuadBox.CELL_SIZE * _width, QuadBox.CELL_SIZE * _height, 0f);
    }

    void Update()
    {
        switch (_state)
        {
            case State.Flying:
                break;

            case State.InstalledSoft:
            case State.Idle:
                if (_state == State.InstalledSoft)
                {
                    // ApplyGravity sets the state to Flying before its first yield, so this starts
                    // only once and not once per frame.
                    StartCoroutine(ApplyGravity());
                }

                if (Input.GetMouseButtonDown(0) && SelfHit())
                {
                    if (_currentItem != null)
                    {
                        _currentItem.Drop();
                    }

                    Services.Cursor.Icon = CursorIcon.Hand;

                    if (!_isOut)
                    {
                        // An installed piece frees its slots when picked up, so they count as
                        // empty for its new placement.
                        TakeSlots(false);
                        HighLightSlots(true);
                    }
                    else
                    {
                        transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                        _isOut = false;
                    }

                    // Half transparency marks the carried piece; Install and Drop each add the 0.5
                    // back.
                    renderer.material.color -= new Color(0f, 0f, 0f, 0.5f);
                    _state = State.Taken;
                    _currentItem = this;
                }
                break;

            case State.Taken:
                Vector3 mousePosition = Services.GUICamera.ScreenToWorldPoint(Input.mousePosition);
                if (_isRotated)
                {
                    // Shifts the piece so the cursor sits over its top-left cell. For width 3:
                    // 3/2·25 − 12.5 = 25.
                    mousePosition.x += _width / 2f * QuadBox.CELL_SIZE - QuadBox.CELL_SIZE / 2f;
                    mousePosition.y -= _height / 2f * QuadBox.CELL_SIZE - QuadBox.CELL_SIZE / 2f;
                }
                else
                {
                    mousePosition.x += _width / 2f * QuadBox.CELL_SIZE - QuadBox.CELL_SIZE / 2f;
                    mousePosition.y -= _height / 2f * QuadBox.CELL_SIZE - QuadBox.CELL_SIZE / 2f;
                }
                mousePosition.z = -10f;
                transform.position = mousePosition;

                // Slots are re-tested only when the piece actually moved.
                if (_lastPosition != transform.position)
                {
                    CheckPosition();
                }
                _lastPosition = transform.position;

                if (Input.GetMouseButtonDown(0))
                {
                    if (_isEmpty)
                    {
                        Install();
                        CheckVictory();
                    }

                    // A click over no free slot returns the piece to its start.
                    if (_currentSlot == null)
                    {
                        Drop();
                    }
                }

                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    Drop();
                }

                if (Input.GetMouseButtonDown(1) || Input.GetKeyDown(KeyCode.Space))
                {
                    Rotate();
                }
                break;

            case State.InstalledHard:
                break;
        }
    }

    bool SelfHit()
    {
        RaycastHit hit;
        Vector3 rayStart = Services.GUICamera.ScreenToWorldPoint(Input.mousePosition);
        rayStart.z = -10f;
        // Without a distance argument the ray has no length limit. A miss leaves hit.collider
        // null.
        Physics.Raycast(rayStart, new Vector3(0f, 0f, 10f), out hit);
        // Matches this piece's own collider, so pieces that share a name (clones) are told apart.
        return hit.collider != null && hit.collider == collider;
    }

    QuadBoxSlot TestSlotHit()
    {
        RaycastHit hit;
        Vector3 rayStart = Services.GUICamera.ScreenToWorldPoint(Input.mousePosition);
        // Starting at z = -5, past the carried piece at z = -10, keeps the piece's own collider
        // from being the first hit.
        rayStart.z = -5f;
        Physics.Raycast(rayStart, new Vector3(0f, 0f, 10f), out hit);
        QuadBoxSlot slot = null;
        if (hit.collider != null)
        {
            slot = hit.collider.GetComponent<QuadBoxSlot>();
            // A slot that is already taken counts as no slot.
            if (slot != null && !slot.IsTaken)
            {
                return slot;
            }
        }
        return null;
    }

    void Install()
    {
        renderer.material.color += new Color(0f, 0f, 0f, 0.5f);
        _currentItem = null;
        HighLightSlots(false);
        TakeSlots(true);
        // Snaps to the slot-aligned position before the fall animation starts.
        transform.position = ComputePosition();
        StartCoroutine(ApplyGravity());
    }

    Vector3 ComputePosition()
    {
        // Same cell offset as dragging, but from the slot's position, so the top-left cell's
        // centre lands on the slot.
        Vector3 position = _currentSlot.transform.position;
        if (_isRotated)
        {
            position.x += _width / 2f * QuadBox.CELL_SIZE - QuadBox.CELL_SIZE / 2f;
            position.y -= _height / 2f * QuadBox.CELL_SIZE - QuadBox.CELL_SIZE / 2f;
        }
        else
        {
            position.x += _width / 2f * QuadBox.CELL_SIZE - QuadBox.CELL_SIZE / 2f;
            position.y -= _height / 2f * QuadBox.CELL_SIZE - QuadBox.CELL_SIZE / 2f;
        }
        position.z = -5f;
        return position;
    }

    void Drop()
    {
        renderer.material.color += new Color(0f, 0f, 0f, 0.5f);
        _currentItem = null;
        // Rotates back before resetting, so width and height match the unrotated shape again.
        if (_isRotated)
        {
            Rotate();
        }
        HighLightSlots(false);
        transform.rotation = _initialRotation;
        transform.position = _initialPosition;
        Services.Cursor.Icon = CursorIcon.Arrow;
        _state = State.Idle;
        _isOut = true;
    }

    void HighLightSlots(bool highlight)
    {
        if (_currentSlot == null)
        {
            return;
        }

        // Clearing turns off every slot in the grid and also resets _isEmpty, so a later click
        // will not install.
        if (!highlight)
        {
            _isEmpty = false;
            for (int y = 0; y < QuadBox.HEIGHT; y++)
            {
                for (int x = 0; x < QuadBox.WIDTH; x++)
                {
                    QuadBox.Slots[y][x].IsHighlighted = highlight;
                }
            }
        }
        else if (_isEmpty)
        {
            // Highlighting happens only for a placement already found empty, so these indices stay
            // inside the grid.
            for (int y = _currentSlot.Y; y < _currentSlot.Y + _height; y++)
            {
                for (int x = _currentSlot.X; x < _currentSlot.X + _width; x++)
                {
                    QuadBox.Slots[y][x].IsHighlighted = highlight;
                }
            }
        }
    }

    void TakeSlots(bool take)
    {
        if (_currentSlot == null)
        {
            return;
        }

        // No bounds check: callers use it only for a block that CheckPosition found inside the
        // grid or that gravity moved within it.
        for (int y = _currentSlot.Y; y < _currentSlot.Y + _height; y++)
        {
            for (int x = _currentSlot.X; x < _currentSlot.X + _width; x++)
            {
                QuadBox.Slots[y][x].IsTaken = take;
            }
        }
    }

    void OnMouseEnter()
    {
        if (_currentItem == null)
        {
            Services.Cursor.Icon = CursorIcon.Hand;
        }
    }

    void OnMouseExit()
    {
        // The cursor stays a hand while any piece is carried.
        if (_currentItem == null && _state != State.Taken)
        {
            Services.Cursor.Icon = CursorIcon.Arrow;
        }
    }

    void Rotate()
    {
        _isRotated = !_isRotated;
        int height = _height;
        _height = _width;
        // Swap makes a 3×1 piece 1×3, matching the 90° turn.
        _width = height;

        if (_isRotated)
        {
            transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
        }
        else
        {
            transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        }

        HighLightSlots(false);

        Vector3 mousePosition = Services.GUICamera.ScreenToWorldPoint(Input.mousePosition);
        // Integer-division offset: width 1 gives (0+1)·25 = 25, width 3 gives (1+1)·25 = 50.
        mousePosition.x += (_width / 2 + 1) * QuadBox.CELL_SIZE;
        mousePosition.y -= (_height / 2 + 1) * QuadBox.CELL_SIZE;
        mousePosition.z = -10f;
        transform.position = mousePosition;

        if (_lastPosition != transform.position)
        {
            CheckPosition();
        }
        _lastPosition = transform.position;
    }

    void CheckVictory()
    {
        bool complete = true;
        // Stops at the first free slot; the flag is written only when every slot is taken.
        for (int y = 0; y < QuadBox.HEIGHT; y++)
        {
            if (!complete)
            {
                break;
            }
            for (int x = 0; x < QuadBox.WIDTH; x++)
            {
                if (!QuadBox.Slots[y][x].IsTaken)
                {
                    complete = false;
                    break;
                }
            }
        }

        if (complete)
        {
            Services.SaveLoad.CurrentProfile.Hash[QuadBox.VictoryFlagName] = true;
        }
    }

    void CheckPosition()
    {
        QuadBoxSlot slot = TestSlotHit();
        // Leaving a slot clears the old highlight before the new block is tested.
        if (_currentSlot != null && slot != _currentSlot)
        {
            HighLightSlots(false);
        }

        _currentSlot = slot;

        if (_currentSlot != null)
        {
            _isEmpty = true;
            for (int y = _currentSlot.Y; y < _currentSlot.Y + _height; y++)
            {
                if (!_isEmpty)
                {
                    break;
                }
                for (int x = _currentSlot.X; x < _currentSlot.X + _width; x++)
                {
                    // Any cell outside the grid or already taken rules out the whole placement.
                    if (y < 0 || y >= QuadBox.HEIGHT || x < 0 || x >= QuadBox.WIDTH || QuadBox.Slots[y][x].IsTaken)
                    {
                        _isEmpty = false;
                        break;
                    }
                }
            }

            if (_isEmpty)
            {
                HighLightSlots(true);
            }
        }
    }

    IEnumerator ApplyGravity()
    {
        _state = State.Flying;

        // Scans the rows below the piece's bottom edge and stops at the first row where any of its
        // columns is taken.
        int y = _currentSlot.Y + _height;
        bool bottomEmpty = y < QuadBox.HEIGHT;
        // Example: top row 2, height 2, grid height 10. If row 7 is the first row with a taken
        // slot under the piece, y ends at 7 and the new top row is 5. If no row below is taken, y
        // ends at 10 and the new top row is 8.
        while (y < QuadBox.HEIGHT)
        {
            for (int x = _currentSlot.X; x < _currentSlot.X + _width; x++)
            {
                if (QuadBox.Slots[y][x].IsTaken)
                {
                    bottomEmpty = false;
                    break;
                }
            }
            if (!bottomEmpty)
            {
                break;
            }
            y++;
        }

        if (_currentSlot.Y != y - _height)
        {
            // Frees the old slots before taking the new ones, so overlapping rows end up taken.
            TakeSlots(false);
            _currentSlot = QuadBox.Slots[y - _height][_currentSlot.X];
            TakeSlots(true);
        }

        Vector3 pos = ComputePosition();
        // Compares whole units, so a gap under 1 unit skips the animation.
        if ((int)transform.position.y != (int)pos.y)
        {
            iTween.MoveTo(gameObject, iTween.Hash("position", pos, "time", 0.75f, "easetype", iTween.EaseType.easeInBounce));
            // Waits until iTween has no tween on this object, then returns the piece to Idle.
            while (iTween.Count(gameObject) > 0)
            {
                yield return null;
            }
        }

        _state = State.Idle;
    }
}
