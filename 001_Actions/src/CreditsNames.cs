/*
 * Moves a name block down by its name count times one static indent. For example, 3 names with
 * indent 80 gives local y of -240.
 */
using UnityEngine;

public class CreditsNames : MonoBehaviour 
{
	public int _names = 1;
	
	private static float _indent = 80;
	
	private void Start()
	{
		transform.localPosition = new Vector3( 0, -_indent * _names, 0 );
	}
	
	public static void SetIndent( float val )
	{
		_indent = val;
	}
}
