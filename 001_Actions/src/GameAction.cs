/*
 * Base for logic actions that need the HUD, which is fetched from Services when the action wakes.
 */
using System.Collections;

public abstract class GameAction : LogicAction
{
	protected IHUD _hud;
	
	protected override void OnAwake(Hashtable sdm)
	{
		base.OnAwake(sdm);
		
		_hud = Services.HUD;
	}
}
