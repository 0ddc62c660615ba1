/*
 * Shows the target renderer and ramps its material alpha from _startValue toward _endValue at
 * 1/_time per second, then sets it exactly to _endValue and reports Success.
 */
using System.Collections;
using UnityEngine;


public class SetAlfaChanel : LogicAction
{
	[SerializeField]
	private Renderer _target;
	[SerializeField]
	private float _startValue;
	[SerializeField]
	private float _endValue;
	private Color currentColor;
	[SerializeField]
	private float _time = 1.0f;
	
	public override IEnumerator Tick()
	{
		state = ActionState.Running;
		_target.enabled = true;
		var color = _target.material.color;
		// The material starts the fade at _startValue, keeping its RGB.
		currentColor = new Color(color.r, color.g, color.b, _startValue);
		_target.material.color = currentColor;
		yield return StartCoroutine(AlfaFunc());
		state = ActionState.Success;
	}
	
	private IEnumerator AlfaFunc()
	{
		while(_target.material.color.a <= _endValue)
		{
			_target.material.color += new Color(0,0,0,(1/_time)*Time.deltaTime);
			yield return null;
		}
		currentColor.a = _endValue;
		_target.material.color = currentColor;
	}
}
