/*
 * Tests a boolean flag stored in the current profile under the key "level.key", reporting Success
 * when it equals _value and Failure otherwise.
 */
using System.Collections;
using UnityEngine;

public class GetFlag : BaseAction
{
	[SerializeField]
	private string _levelName = string.Empty;
	[SerializeField]
	private string _key = string.Empty;
	[SerializeField]
	private bool _value = true;
	
	public static string levelName = string.Empty;
	
	public override IEnumerator Tick ()
	{
		var key = _levelName + "." + _key;
		if (Serializable._saveLoad.CurrentProfile.Hash.ContainsKey(key))
		{
			if ((bool)Serializable._saveLoad.CurrentProfile.Hash[key] == _value)
			{
				state = ActionState.Success;
			}
			else
			{
				state = ActionState.Failure;
			}
		}
		else
		{			
			// A flag that is not stored counts as false, so the test passes only when _value is
			// false.
			if (!_value)
			{
				state = ActionState.Success;
			}
			else
			{
				state = ActionState.Failure;
			}
		}
		yield return null;
	}
	
	/// <summary>
	/// Reset prefills the level name from the static levelName.
	/// </summary>
	private void Reset()
	{
		_levelName = levelName;
	}
}
