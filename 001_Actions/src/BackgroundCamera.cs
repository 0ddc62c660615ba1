/*
 * Turns this object's own camera off and the serialized orthographic camera on, handing rendering
 * over to it.
 */
using UnityEngine;

public class BackgroundCamera : MonoBehaviour
{
	[SerializeField]
	private Camera _orthoCamera;

	private void AnimationEndCallback()
	{
		camera.enabled = false;
		_orthoCamera.enabled = true;
	}
}
