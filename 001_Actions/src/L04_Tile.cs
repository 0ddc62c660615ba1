/*
 * Stands for one pin: a click sends the pick to pos, which is the element's local x and z at a
 * fixed y set in Start.
 */
using UnityEngine;

public class L04_Tile : MonoBehaviour
{
	public L04_Controller controller;
	public GameObject spring;
	public GameObject element;
	public int num = 0;
	private Vector3 pos;

	void Start()
	{
		pos = new Vector3(element.transform.localPosition.x, 8.557861f,
				element.transform.localPosition.z);
	}

	public Vector3 getPos()
	{
		return pos;
	}

	private void OnMouseDown()
	{
		controller.MovePick(num);
	}
}
