// Stand-in for EZ GUI's UIManager (the plug-in cannot be had): the scene's UI manager; the engine's mouse messages drive the controls.
using UnityEngine;

public class UIManager : MonoBehaviour
{
    private static UIManager s_Instance;

    static UIManager()
    {
        Engine.Resetting += () => s_Instance = null;
    }

    public static UIManager instance
    {
        get
        {
            // A destroyed manager compares equal to null, so a new scene's one is found again.
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(UIManager)) as UIManager;
            }
            return s_Instance;
        }
    }

    private void Awake()
    {
        s_Instance = this;
    }
}
