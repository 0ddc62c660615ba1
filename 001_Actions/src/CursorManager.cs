/*
 * Holds inspector-assigned cursor textures and hotspots and turns a CursorType into CursorData for
 * UnityEngine.Cursor.SetCursor. Access goes through a lazily found static instance: the first read
 * of Instance searches the scene and, on success, applies the system or default cursor according
 * to the current profile. Every textured case of GetCursorData reads Instance, so the first such
 * call triggers that setup. The System type and unlisted types return a null texture with Auto
 * mode.
 */
using UnityEngine;

public class CursorManager : MonoBehaviour
{
    public Texture2D DefaultCursor;
    public Vector2   DefaultHotSpot = Vector2.zero;

    public Texture2D DialogCursor;
    public Vector2   DialogHotSpot = Vector2.zero;

    public Texture2D LookCursor;
    public Vector2   LookHotSpot = Vector2.zero;

    public Texture2D MoveCursor;
    public Vector2   MoveHotSpot = Vector2.zero;

    public Texture2D PuzzleCursor;
    public Vector2   PuzzleHotSpot = Vector2.zero;
    
    public Texture2D TakeCursor;
    public Vector2   TakeHotSpot = Vector2.zero;

    public Texture2D MoveCursorUp;
    public Vector2 MoveUpHotSpot = Vector2.zero;

    public Texture2D MoveCursorLeft;
    public Vector2 MoveLeftHotSpot = Vector2.zero;

    public Texture2D MoveCursorRight;
    public Vector2 MoveRightHotSpot = Vector2.zero;

    public Texture2D MoveCursorLeftUp;
    public Vector2 MoveLeftUpHotSpot = Vector2.zero;

    public Texture2D MoveCursorRightUp;
    public Vector2 MoveRightUpHotSpot = Vector2.zero;

    /// <summary>
    /// One mode shared by every textured cursor type; System and unlisted types use Auto instead.
    /// </summary>
    public CursorMode CursorMode;


    private static CursorManager _cursorManager;

    public static CursorManager Instance
    {
        get
        {
            if (_cursorManager == null)
            {
                // Cached after the first successful search; when none is found the field stays
                // null, so every later read searches and logs again.
                _cursorManager = FindObjectOfType(typeof(CursorManager)) as CursorManager;

                if (_cursorManager == null)
                {
                    Debug.LogError("There needs to be one active CursorManger script on a GameObject in your scene.");
                    return _cursorManager;
                }
                // The field is assigned before Init runs, so Init's calls to GetCursorData reach
                // Instance without searching again or recursing.
                _cursorManager.Init();
            }

            return _cursorManager;
        }
    }

    private void OnDisable()
    {
    }

    private void OnEnable()
    {
        
    }

	/// <summary>
	/// Init this instance.
	/// </summary>
    private void Init()
    {
        // Uses the same mapping as Cursor's State setter: the system flag selects
        // CursorType.System, otherwise CursorType.Default.
        if(Services.SaveLoad.CurrentProfile.IsSystemCursor)
        {
            CursorData cursorData = GetCursorData(CursorType.System);
            UnityEngine.Cursor.SetCursor(cursorData.Texture, cursorData.HotSpot, cursorData.Mode);
        }else{
            CursorData cursorData = GetCursorData(CursorType.Default);
            UnityEngine.Cursor.SetCursor(cursorData.Texture, cursorData.HotSpot, cursorData.Mode);
        }

    }

	/// <summary>
	/// Gets the cursor data.
	/// </summary>
	/// <returns>The cursor data.</returns>
	/// <param name="cursorType">Cursor type.</param>
    public static CursorData GetCursorData(CursorType cursorType){

        switch(cursorType){

            case CursorType.Default:
                // Textured cases read fields from Instance, so a CursorManager must be active in
                // the scene before any of them is requested.
                return new CursorData(Instance.DefaultCursor, Instance.DefaultHotSpot, Instance.CursorMode);

            case CursorType.Dialog:
                return new CursorData(Instance.DialogCursor, Instance.DialogHotSpot, Instance.CursorMode);

            case CursorType.Look:
                return new CursorData(Instance.LookCursor, Instance.LookHotSpot, Instance.CursorMode);

            case CursorType.Move:
                return new CursorData(Instance.MoveCursor, Instance.MoveHotSpot, Instance.CursorMode);

            case CursorType.MoveLeft:
                return new CursorData(Instance.MoveCursorLeft, Instance.MoveLeftHotSpot, Instance.CursorMode);

            case CursorType.MoveLeftUp:
                return new CursorData(Instance.MoveCursorLeftUp, Instance.MoveLeftUpHotSpot, Instance.CursorMode);

            case CursorType.MoveRight:
                return new CursorData(Instance.MoveCursorRight, Instance.MoveRightHotSpot, Instance.CursorMode);

            case CursorType.MoveRightUp:
                return new CursorData(Instance.MoveCursorRightUp, Instance.MoveRightUpHotSpot, Instance.CursorMode);

            case CursorType.MoveUp:
                return new CursorData(Instance.MoveCursorUp, Instance.MoveUpHotSpot, Instance.CursorMode);

            case CursorType.Puzzle:
                return new CursorData(Instance.PuzzleCursor, Instance.PuzzleHotSpot, Instance.CursorMode);

            case CursorType.Take:
                return new CursorData(Instance.TakeCursor, Instance.TakeHotSpot, Instance.CursorMode);

            case CursorType.System:
                // A null texture passed to SetCursor switches back to the operating-system
                // pointer.
                return new CursorData(null, Vector2.zero, CursorMode.Auto);

            // Unlisted values log an error and then return the same result as System instead of
            // throwing.
            default:
                Debug.LogError("Not supportet cursor type: " + cursorType + ". Switched to system cursor.");
                return new CursorData(null, Vector2.zero, CursorMode.Auto);
        }
    }
}
