/*
 * Spawns the fade prefab as transparent black and raises its alpha each frame until it passes 1,
 * then pins it opaque and reports Success.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScreenFading : LogicAction
{
	[SerializeField]
	private GameObject _fadePrefab;
	[SerializeField]
	private float _time = 1f;
	
	public override IEnumerator Tick()
	{
		state = ActionState.Running;
		yield return StartCoroutine(DoIt());
		state = ActionState.Success;
	}
	
	public IEnumerator DoIt()
	{
		var fade = (GameObject)Instantiate(_fadePrefab);
		var color = new Color(0, 0, 0, 0);
		fade.renderer.material.color = color;
		while (color.a <= 1)
		{
			// Alpha grows by deltaTime/_time, so with _time 2 at 60 fps each frame adds about
			// 0.0083 and the fade takes about 2 seconds.
			color.a += (1/_time) * Time.deltaTime;
			if (fade != null)
			{
				fade.renderer.material.color = color;
			}
			yield return null;
		}
		if (fade != null)
		{
			fade.renderer.material.color = new Color(0, 0, 0, 1);
		}
	}
}
