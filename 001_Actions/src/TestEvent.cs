/*
 * Declares an empty component that requires a BoxCollider on its game object.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class TestEvent : MonoBehaviour 
{
}
