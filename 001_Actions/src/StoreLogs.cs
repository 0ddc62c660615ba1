/*
 * Keeps the most recent Unity log message and stack trace while enabled. The handler is registered
 * in OnEnable and cleared in OnDisable, and each new log overwrites the previous one.
 */
using UnityEngine;

public class StoreLogs : MonoBehaviour
{
    private string _output = string.Empty;
    private string _stack = string.Empty;
	
	void Start()
    {
        _output = SaveLoad.SAVE_FOLDER;
    }

    void OnEnable ()
    {
        Application.RegisterLogCallback(HandleLog);
    }

    void OnDisable ()
    {
        Application.RegisterLogCallback(null);
    }

    void HandleLog (string logString, string stackTrace, LogType type) 
    {
        _output = logString;
        _stack = stackTrace;
    }
}
