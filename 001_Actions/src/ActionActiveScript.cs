/*
 * Game action that carries a serialized reference to another IGameAction.
 */
using UnityEngine;

public class ActionActiveScript : IGameAction 
{
    
	[SerializeField] 
	private IGameAction _action;

	public override void Do(MyParams p)
	{
	}
}
