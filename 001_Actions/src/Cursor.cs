/*
 * Runs the game's cursor in one of two states: a software state, in which this object follows the
 * mouse through the cursor camera every frame, and a hardware state. It maps gameplay icons onto
 * CursorManager textures for UnityEngine.Cursor.SetCursor. Start hides the OS pointer, sets the
 * Arrow icon and restores the state saved in the current profile. The State setter writes that
 * choice back to the profile, and the Icon setter reads it to skip texture changes while the
 * system cursor is chosen. BlowUp hides the renderer during the explosion and keeps the cursor
 * locked for the rest of the given time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Services/Cursor")]
public class Cursor : MonoBehaviour
{
    [SerializeField]
    private Transform _container;

    [SerializeField]
    private GameObject _cursorHAND;

	[SerializeField]
	private GameObject _cursorARROW;

    [SerializeField]
    private GameObject _cursorARROW_active;
    
    [SerializeField]
    private GameObject _cursorSEARCH;
    
    [SerializeField]
    private GameObject _cursorGEARS;
    
    [SerializeField]
    private GameObject _cursorTRANSITION_up;
    
    [SerializeField]
    private GameObject _cursorTRANSITION_right;
    
    [SerializeField]
    private GameObject _cursorTRANSITION_left;

    [SerializeField]
    private GameObject _cursorTRANSITION_rightUp;
    
    [SerializeField]
    private GameObject _cursorTRANSITION_leftUp;

    [SerializeField]
    private GameObject _cursorBackTRANSITION;

    [SerializeField]
    private GameObject _cursorAim;

    [SerializeField]
    private ParticleEmitter _explosion;

    /// <summary>
    /// Starts as Hand so that the Arrow assignment in Start differs from it and is not skipped by
    /// the Icon setter's equality check.
    /// </summary>
    private CursorIcon _icon = CursorIcon.Hand;
    /// <summary>
    /// Starts at CursorState's default value; if Start assigns that same value, the setter returns
    /// early and neither calls SetCursor nor writes the profile.
    /// </summary>
    private CursorState _state;
    private Camera _camera;

    public bool IsLocked
    {
        get{return Screen.lockCursor;}
        set{Screen.lockCursor = value;}
    }

    void Awake()
    {
        // Update converts mouse positions with this camera, so it must be set before the first
        // software-cursor frame.
        _camera = Services.CursorCamera;
    }

    // Use this for initialization
    void Start()
    {
        Icon = CursorIcon.Arrow;
        Screen.showCursor = false;
        State = Services.SaveLoad.CurrentProfile.IsSystemCursor ? CursorState.Hardware : CursorState.Software;    
    }

    void OnLevelWasLoaded()
    {
        // Each scene load clears any lock still set, for example by BlowUp.
        IsLocked = false;
    }

    public IEnumerator BlowUp(float time)
    {
        _explosion.emit = true;
        renderer.enabled = false;
        var explosionTime = 0.6f;
        yield return new WaitForSeconds(explosionTime);
        IsLocked = true;
        _explosion.emit = false;
        // With time = 2, the emitter runs for 0.6 s and the cursor then stays hidden and locked
        // for the remaining 1.4 s; with time of 0.6 or less there is no second wait.
        time -= explosionTime;
        if(time > 0)
            yield return new WaitForSeconds(time);
        renderer.enabled = true;
        IsLocked = false;
    }

    /// <summary>
    /// Cursor icon
    /// </summary>
    public CursorIcon Icon
    {
        get
        {
            return _icon;
        }

        set
        {
            // The icon is always stored; the texture is left alone while the system cursor is in
            // use. Values with no case, such as Aim or Search, leave cursorData null, so the stored
            // icon changes but the texture does not.
            if(this == null  || _icon == value)
                return;
           
            _icon = value;
            CursorData cursorData = null;

            switch (_icon)
            {
                case CursorIcon.Arrow:
                    cursorData = CursorManager.GetCursorData(CursorType.Default);
                    break;

                case CursorIcon.Hand:
                    cursorData = CursorManager.GetCursorData(CursorType.Take);
                    break;

                case CursorIcon.Active:
                    cursorData = CursorManager.GetCursorData(CursorType.Look);
                    break;

                case CursorIcon.Transition_Left:
                    cursorData = CursorManager.GetCursorData(CursorType.MoveLeft);
                    break;

                case CursorIcon.Transition_LeftUp:
                    cursorData = CursorManager.GetCursorData(CursorType.MoveLeftUp);
                    break;

                case CursorIcon.Transition_Right:
                    cursorData = CursorManager.GetCursorData(CursorType.MoveRight);
                    break;

                case CursorIcon.Transition_RightUp:
                    cursorData = CursorManager.GetCursorData(CursorType.MoveRightUp);
                    break;

                case CursorIcon.Gears:
                    cursorData = CursorManager.GetCursorData(CursorType.Puzzle);
                    break;

                case CursorIcon.BackTransition:
                    cursorData = CursorManager.GetCursorData(CursorType.Move);
                    break;

                case CursorIcon.NoCursor:
                    cursorData = CursorManager.GetCursorData(CursorType.System);
                    break;
            }

            if(cursorData != null && !Services.SaveLoad.CurrentProfile.IsSystemCursor)
            {
                UnityEngine.Cursor.SetCursor(cursorData.Texture, cursorData.HotSpot, cursorData.Mode);
            }
        }
    }

    /// <summary>
    /// Cursor state
    /// </summary>
    public CursorState State
    {
        get
        {
            return _state;
        }

        set
        {
            if(_state == value)
                return;

            _state = value;
            CursorData cursorData = null;

            switch (_state)
            {
                case CursorState.Software:
                    cursorData = CursorManager.GetCursorData(CursorType.Default);
                    break;

                case CursorState.Hardware:
                    cursorData = CursorManager.GetCursorData(CursorType.System);
                    break;
            }

            // Both handled states always produce data; any other value would skip SetCursor but
            // still store the state and update the profile.
            if(cursorData != null)
            {
                UnityEngine.Cursor.SetCursor(cursorData.Texture, cursorData.HotSpot, cursorData.Mode);               
            }
            
            // Start, the Icon setter and CursorManager.Init all read this flag to choose between
            // system and textured cursors.
            Services.SaveLoad.CurrentProfile.IsSystemCursor = _state == CursorState.Hardware;
        }
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void Update()
    {
        if(_state == CursorState.Software)
        {
            var pos = _camera.ScreenToWorldPoint(Input.mousePosition);
            // Assigning a Vector2 sets local z to 0, so only x and y follow the mouse in
            // cursor-camera world space.
            transform.localPosition = (Vector2) pos;
        }
    }

    private void DestroyChildrens(Transform parent)
    {
        // Children are gathered into a list first so that the transform being enumerated is not
        // changed during the loop.
        var childListToDelete = new List<GameObject>();
        foreach (Transform child in parent)
        {
            childListToDelete.Add(child.gameObject);
        }
        childListToDelete.ForEach(child => Destroy(child));
    }
}
