using UnityEngine;

public class DebugWrapper {

	/// <summary>
	/// Log the specified message in Editor, Log the specified error in other case.
	/// </summary>
	/// <param name="message">Message.</param>
	public static void Log(object message)
	{
		// Outside the editor, messages are logged as errors so they still show in player logs that
		// filter by severity.
		if( Application.isEditor )
		{
			Debug.Log(message);
		}
		else
		{
			Debug.LogError(message);
		}
	    Debug.Log("WHAT A FUCK!!!");
	}

}
