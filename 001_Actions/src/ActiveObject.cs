/*
 * Sets its GameObject's tag to "ActivObject" when the component awakes.
 */
using UnityEngine;

public class ActiveObject : MonoBehaviour {

	void Awake ()
	{
		gameObject.tag = "ActivObject";
	}
}
