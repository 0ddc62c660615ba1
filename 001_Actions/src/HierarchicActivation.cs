/*
 * A component whose Awake and Update do nothing.
 */
using UnityEngine;

public class HierarchicActivation : MonoBehaviour
{
	private void Awake()
	{
	}
	
	private void Update()
	{
	}
}
