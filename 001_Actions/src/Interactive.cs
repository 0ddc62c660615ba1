/*
 * Swaps the cursor while the pointer is over this object. Start maps the inspector icon to a
 * cursor type and looks up its data and the default's. OnMouseEnter applies it unless the system
 * cursor is in use, the component is disabled or an object or tool is being carried. OnMouseExit
 * and OnDisable restore the default.
 */
using UnityEngine;

[AddComponentMenu("GameLogic/Interactive")]
public class Interactive : MonoBehaviour
{
    private CursorData _cursorData;
    private CursorData _defaultCursorData;

    [SerializeField]
    public CursorIcon _cursorIcon;

    private CursorType _cursorType = CursorType.Take;

    private void Start()
    {
        // Arrow gives Default. Icons not listed below keep Take.
        if (_cursorIcon == CursorIcon.Arrow)
        {
            _cursorType = CursorType.Default;
        }
        else if (_cursorIcon == CursorIcon.Hand)
            _cursorType = CursorType.Take;

		// These are separate ifs, but each tests a different icon, so at most one of them assigns.
		if(_cursorIcon == CursorIcon.Gears)
			_cursorType = CursorType.Puzzle;
		
		if(_cursorIcon == CursorIcon.Active)
			_cursorType = CursorType.Look;

		if(_cursorIcon == CursorIcon.BackTransition)
			_cursorType = CursorType.Move;
		
		if(_cursorIcon == CursorIcon.Transition_Left)
			_cursorType = CursorType.MoveLeft;
		
		if(_cursorIcon == CursorIcon.Transition_Right)
			_cursorType = CursorType.MoveRight;
		
		if(_cursorIcon == CursorIcon.Transition_LeftUp)
			_cursorType = CursorType.MoveLeftUp;
		
		if(_cursorIcon == CursorIcon.Transition_RightUp)
			_cursorType = CursorType.MoveRightUp;
		
		if(_cursorIcon == CursorIcon.Transition)
			_cursorType = CursorType.MoveUp;

        _cursorData = CursorManager.GetCursorData(_cursorType);
        _defaultCursorData = CursorManager.GetCursorData(CursorType.Default);
    }

    private void OnMouseEnter()
    {
        if (Services.SaveLoad.CurrentProfile.IsSystemCursor == false && enabled)
        {
            if(Services.HUD.TabInventory.TakenObject == null && Services.HUD.TabInventory.TakenTool == null)
            UnityEngine.Cursor.SetCursor(_cursorData.Texture, _cursorData.HotSpot, _cursorData.Mode);
        }
    }

    private void OnMouseExit()
    {
        // Unlike OnMouseEnter this ignores enabled, so leaving restores the default even on a
        // disabled component.
        if (Services.SaveLoad.CurrentProfile.IsSystemCursor == false)
        {
            UnityEngine.Cursor.SetCursor(_defaultCursorData.Texture, _defaultCursorData.HotSpot, _defaultCursorData.Mode);
        }
    }

    private void OnDisable()
    {
        // OnDisable can run before Start has looked up the default data, hence the null check.
        if (Services.SaveLoad.CurrentProfile.IsSystemCursor == false && _defaultCursorData != null)
        {
            UnityEngine.Cursor.SetCursor(_defaultCursorData.Texture, _defaultCursorData.HotSpot, _defaultCursorData.Mode);
        }
    }
}
