/*
 * Completes when the named tool is dropped on this object's trigger. While the inventory holds a
 * taken tool, trigger contacts record a matching tool as current and any other tool as one to
 * release. On a left mouse release, an active behaviour fires onDone for a match and releases the
 * other tool.
 */
using System.Collections;
using UnityEngine;
using System;

[RequireComponent(typeof(BoxColliderGear))]
public class ToolPlacementBehaviour : GameBehaviour
{
	[SerializeField]
	private string _toolName = string.Empty;
	public string toolName
	{
		get { return _toolName; }
		set { _toolName = value; }
	}

	private Tool _currentTool;
	private Tool _toolToRelease;
	
	protected override void OnAwake(Hashtable sdm)
	{
		base.OnAwake(sdm);
		// The collider has to be a trigger so tool overlaps reach OnTriggerStay and OnTriggerExit.
		collider.isTrigger = true;
	}
	
	private void OnTriggerStay(Collider other)
	{
		// Obtenho uma (ou nenhuma) tool a cada frame em OnTriggerStay.
		if (enabled &&
			_hud.TabInventory.TakenTool != null)
		{
			var tool = other.GetComponent<Tool>();
			
			if (tool != null)
			{
				if (_toolName == tool.name)
				{
					_currentTool = tool;
				}
				else
				{
					_toolToRelease = tool;
				}
			}
		}
	}
	
	private void OnTriggerExit(Collider other)
	{
		if (enabled)
		{
			// Leaving the trigger clears only the matching tool, so another tool stays queued for
			// release.
			_currentTool = null;
		}
	}
	
	private void Update()
	{
		if (isActive &&
			Input.GetMouseButtonUp(0))
		{
			if (_currentTool != null &&
				_currentTool.name == _toolName)
			{
				OnDone(EventArgs.Empty);
			}
			
			if (_toolToRelease != null)
			{
				StartCoroutine(_toolToRelease.Release(0f, false));
				// Cleared after the release starts, so one tool is released once per mouse
				// release.
				_toolToRelease = null;
			}
		}
	}
}
