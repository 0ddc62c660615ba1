/*
 * Adds the target to the HUD inventory, either by name at once or through the inventory's animated
 * coroutine with a message. It then detaches the target from its parent and reports Success.
 */
using System.Collections;
using UnityEngine;

public class AddObjectToInventory : LogicAction
{
	private HUDInstance _hud;
	[SerializeField]
	private GameObject _target;
	[SerializeField]
	private GameObject _substitution;
	[SerializeField]
	private GameObject _emitterPrefab;
	[SerializeField]
	private string _message = "-1";
	[SerializeField]
	private bool _mustAnimate = true;
	
	
	public override IEnumerator Tick()
	{
		_hud = Services.HUD;
		// An empty message means the default localized text, the "-1" default means no message,
		// and anything else is a localization key.
		if (string.IsNullOrEmpty(_message))
		{
			_message = Services.Localizator.GetString("message", "default_got_item");
		}
		else if (_message == "-1")
		{
			_message = string.Empty;
		}
		else
			_message = Services.Localizator.GetString("message", _message);
		
		if (!_mustAnimate)
		{
			_hud.TabInventory.AddTool(_target.name);
		}
		else
		{
			Services.HUD.TabInventory.gameObject.SetActiveRecursively(true);
			Services.HUD.TabList.RemoveHiddenLabels();
			yield return StartCoroutine(_hud.TabInventory.AddTool(_target, _substitution, _emitterPrefab, _message, true));
		}
		_target.transform.parent = null;
		state = ActionState.Success;
	}
}
