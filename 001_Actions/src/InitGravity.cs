/*
 * Puts gravity back to the standard downward 9.81 when this object is destroyed.
 */
using UnityEngine;

public class InitGravity : MonoBehaviour
{
	void OnDestroy()
	{
		Physics.gravity = new Vector3(0.0f, -9.81f, 0.0f);
	}
}
