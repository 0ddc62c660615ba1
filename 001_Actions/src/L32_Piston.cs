/*
 * Holds the three arm objects that L32_Controller moves by index 0, 1 and 2.
 */
using UnityEngine;

public class L32_Piston : MonoBehaviour 
{
	public GameObject[] pist;

	private void Start()
	{}
}
