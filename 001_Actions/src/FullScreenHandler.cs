/*
 * Applies a full-screen flag straight to Unity's Screen setting.
 */
using UnityEngine;

public class FullScreenHandler : MonoBehaviour
{
    public void SetFullScreen(bool val)
    {
        Screen.fullScreen = val;
    }
}
