/*
 * Makes a group of tabs behave like radio buttons: showing one hides every tab listed in _tabs,
 * then locks its own toggle checked, while hiding re-enables the toggle unchecked. The tab marked
 * as the starting one does this in Start, and tapping a tab that is not up does it too.
 */
using UnityEngine;

public abstract class Tab : MonoBehaviour 
{
	[SerializeField] protected Tab[] _tabs ;
	
	[SerializeField] protected bool _isStartingOne = false;
	
	protected bool _isUp = false;
	
	protected UIStateToggleBtn _toggle;
	
	public virtual void HideOthers() 
	{
		foreach (var tab in _tabs) 
		{
			tab.Hide();
		}
		
		Show();
	}

	protected virtual void Awake()
	{
		_toggle = GetComponent<UIStateToggleBtn>();
	}

	protected virtual void Start() 
	{
		if (_isStartingOne) 
		{
			HideOthers();
		}			
	}

	protected virtual void Tap() 
	{
		if (!_isUp) 
		{
			HideOthers();	
		} 

	}
	
	public virtual void Show() 
	{
		_toggle.SetToggleState("Checked");
		
		_isUp = true;
		
		_toggle.controlIsEnabled = false;
	}
	
	public virtual void Hide() 
	{
		_toggle.controlIsEnabled = true;
		
		_toggle.SetToggleState("Unchecked");
		
		_isUp = false;
	}
}
