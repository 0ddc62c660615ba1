/*
 * Component whose Start, Update and OnMouseDown handlers take no action.
 */
using HutongGames.PlayMaker;
using UnityEngine;

public class MemoryMachine : MonoBehaviour
{
	void Start()
	{
	}

	void Update()
	{

	}

	// OnMouseDown handler
	void OnMouseDown() 
	{
	}
}
