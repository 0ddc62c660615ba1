/*
 * When _hiddenLocations is set, it subscribes on start to the static HiddenObject.onCollected
 * event and, each time that event fires, runs every end action in order with the same MyParams.
 */
using System;
using System.Collections;
using UnityEngine;


public class HeddenLocation : Serializable
{
	[SerializeField]
	private MyParams _actionObject;  

    [SerializeField]
	private IGameAction[] _endAction;

    [SerializeField]
	private bool _hiddenLocations = true ;

	protected override void OnStart(Hashtable sdm)
	{
		if (_hiddenLocations)
		{
			HiddenObject.onCollected += OnHiddenObjectsCollected;
		}
	}

	void OnHiddenObjectsCollected(GameObject sender, EventArgs e)
	{
		for (int i = 0; i < _endAction.Length; i++)
		{
			_endAction[i].Do(_actionObject);
		}
	}

	private void OnDestroy()
	{
		// The event is static, so this unsubscribe stops it from calling a destroyed instance.
		HiddenObject.onCollected -= OnHiddenObjectsCollected;
	}
}
