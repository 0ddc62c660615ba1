/*
 * Creates a black overlay from pObject on Start and fades it out, then destroys it and sets the
 * static isComplete flag, which OnDestroy clears.
 */
using UnityEngine;
using System.Collections;

public class CameraFade : MonoBehaviour
{
	public static bool isComplete = false;
	
	GameObject fadeObject;
	[SerializeField] GameObject pObject;
	float alfaColor = 1.0f;
	
	// Use this for initialization
	void Start ()
	{
		fadeObject = (GameObject)Instantiate(pObject);
		fadeObject.renderer.material.color = new Vector4(0.0f,0.0f,0.0f,alfaColor);
		StartCoroutine(Fade());
	}

	IEnumerator Fade()
	{
		while (alfaColor > 0.0f)
		{
			// The step is per frame, so from 1.0 the fade takes about 100 frames whatever the
			// frame rate.
			alfaColor -= 0.01f;
			fadeObject.renderer.material.color = new Vector4(0.0f,0.0f,0.0f,alfaColor);
			yield return null;
		}
		DestroyObject(fadeObject);
		isComplete = true;
	}
	
	void OnDestroy()
	{
		isComplete = false;
	}
}
