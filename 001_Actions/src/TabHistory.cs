/*
 * A tab with only the base show and hide behavior.
 */
using UnityEngine;

public class TabHistory : Tab 
{
	public TabHistory()
	{	
	}	
}
