/*
 * Writes _value into the current profile under "level.key", the key GetFlag reads, and reports
 * Success; Reset prefills the level from the static levelName.
 */
using System.Collections;
using UnityEngine;

public class SetFlag : BaseAction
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
		Serializable._saveLoad.CurrentProfile.Hash[_levelName + "." + _key] = _value;
		state = ActionState.Success;
		yield return null;
	}
	
	private void Reset()
	{
		_levelName = levelName;
	}
}
