using System.Collections;
using UnityEngine;

public class AddHiddenLabel : LogicAction
{
	[SerializeField]
	private GameObject _target;
	[SerializeField]
	private string _unit = string.Empty;
	[SerializeField]
	private string _line = string.Empty;
	[SerializeField]
	private Vector3 _offset = Vector3.zero;
	[SerializeField]
	private Color _color = Color.green;
	[SerializeField]
	private bool _isVisible = true;

	public override IEnumerator Tick()
	{
		var ho = _target.AddComponent<HiddenObject>();
		ho.labelID = new StringID(_unit, _line);
		ho.Color = _color;
		ho.LabelOffset = _offset;
		// Hidden labels added earlier are cleared before this label is added, with the one Awake
		// may have started.
		HiddenObject.ClearHiddenLabels();
		ho.StopAllCoroutines();
		ho.AddTextLabel();
		// The HiddenObject component stays attached; _isVisible only toggles the renderer.
		ho.renderer.enabled = _isVisible;

		yield return null;
	}
}
