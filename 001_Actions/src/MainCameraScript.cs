/*
 * Sets the camera's orthographic size to the value that HandleCameraScale receives.
 */
using UnityEngine;

[RequireComponent(typeof (Camera))]
public class MainCameraScript : MonoBehaviour
{
	void HandleCameraScale(float orthoSize) 
	{
		camera.orthographicSize = orthoSize;
	}
}
