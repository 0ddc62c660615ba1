using UnityEngine;

/// <summary>
/// This script sets color on the TextMesh renderer
/// </summary>
[RequireComponent(typeof(TextMesh))]
public class SetTextColor : MonoBehaviour 
{
    [SerializeField] private Color _color = Color.white;    // color that will be set at start time
	
	void Start () 
    {
        // This writes to the renderer's own material instance, which affects only this object.
        renderer.material.color = _color;
	}
}
