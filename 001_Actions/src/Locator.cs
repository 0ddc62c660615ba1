/*
 * Static type-keyed service registry. The first instance registered for each type is kept, and
 * SpriteFactory is registered as ISpriteFactory when the class is first used.
 */
using System.Collections;


public class Locator 
{
	private static Hashtable _services;
	
	static Locator()
	{
		_services = new Hashtable();
		AddService<ISpriteFactory>(new SpriteFactory());
	}
	
	public static T AddService<T>(T t) where T : IService
	{
		if (!_services.Contains(typeof(T)))
		{
			_services.Add(typeof(T), t);
		}
		return (T)_services[typeof(T)];
	}
	
	public static T GetService<T>()
	{
		return (T)_services[typeof(T)];
	}
}
