/*
 * Sets its material's alpha to the value HandleCameraFade receives, keeping the Awake colour.
 */
using UnityEngine;

public class FadeCameraScript : MonoBehaviour
{
	Color _color;

	void Awake()
	{
		_color = renderer.material.color;
	}

	void HandleCameraFade(float fade) 
	{
		_color.a = fade;
		renderer.material.color = _color;
	}
}
