/*
 * Applies a stored render queue to the renderer's material, once on wake and again on every set.
 */
using UnityEngine;

public class SetDepth : MonoBehaviour
{
	[SerializeField] private int _queue ;
	
	public int Queue {
		set 
		{
			_queue = value;
		
			var _renderer = renderer;
		
			if (_renderer != null)
			{
				_renderer.material.renderQueue = _queue;	
			}
		}
		get {
			return _queue;
		}
	}
	
	private void Awake() 
	{
		Queue = _queue;		
	}		
}
