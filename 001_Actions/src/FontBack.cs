/*
 * Scales a backing plane to the text mesh width. The x scale is a fifth of the bounds width plus
 * 5, y is 1 and z is height; a width of 100 gives x = 25.
 */
using UnityEngine;

public class FontBack : MonoBehaviour 
{
	public GameObject backPlane;
	public float height = 7.0f;
	
	private Bounds _bounds;
	
	private void Start()
	{
		_bounds = gameObject.GetComponent<TextMesh>().renderer.bounds;
		
		float x = _bounds.size.x/5 + 5;
		
		Debug.Log( "x= " + _bounds.size.x );
		
		Vector3 vec = new Vector3( x, 1, height );
		
		backPlane.transform.localScale = vec;
		
		Debug.Log( vec );
	}
}
