/*
 * Sets a clipping width as a fraction of 205, e.g. 0.5 gives 102.5.
 */
using UnityEngine;

public class RedMaskHandler : MonoBehaviour {

	public void SetWidth(float val)
	{
		float mxWidth = 205;
		GetComponent<exClipping>().width =  val * mxWidth;
	}
}
