/*
 * Declares a component whose Start is empty and whose showW coroutine only yields once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShowWindow : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}

    IEnumerator showW()
    {
        yield return null;
    }
}
