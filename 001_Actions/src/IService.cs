/// <summary>
/// An empty interface; it declares no members for implementers to provide.
/// </summary>
public interface IService
{
}
