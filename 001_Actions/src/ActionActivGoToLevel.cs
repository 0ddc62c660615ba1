/// <summary>
/// Game action that sets active to true on the target object.
/// </summary>
public class ActionActivGoToLevel :IGameAction 
{
	public override void Do(MyParams p)
	{
		p.go.active = true;
	}
}
