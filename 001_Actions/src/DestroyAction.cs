using UnityEngine;

public class DestroyAction : IGameAction
{
	public override void Do(MyParams p)
	{
		// Destroys the object given in the parameters.
		Destroy(p.go);
	}
}
