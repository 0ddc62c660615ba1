/*
 * A tab that also activates its map object when shown and deactivates it when hidden.
 */
using UnityEngine;

public class TabMap : Tab 
{
	[SerializeField] private GameObject _map;
	
	public override void Show() 
	{
		base.Show();
       
		_map.SetActive(true);
	}
	
	public override void Hide() 
	{
		base.Hide();
		
		_map.SetActive(false);
	}
}
