/*
 * Sets the shared cursor service to software or hardware from a string; any other string leaves
 * the state unchanged.
 */
using UnityEngine;

public class SystemCursorHandler : MonoBehaviour
{
    public void SetCursorState(string type)
    {
        switch (type)
        {
            case "software":
                Services.Cursor.State = CursorState.Software;
                break;
            case "hardware":
                Services.Cursor.State = CursorState.Hardware;
                break;
        }
    }

}
