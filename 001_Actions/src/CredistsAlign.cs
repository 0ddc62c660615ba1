/*
 * Moves its object to a fixed distance below an anchor, keeping x and z unchanged.
 */
using UnityEngine;

public class CredistsAlign : MonoBehaviour {
	
	public Transform _anchor;
	
	public void SetPos( float val )
	{
		Vector3 vec = transform.position;
		vec.y = _anchor.position.y - val;
		transform.position = vec;
	}
}
