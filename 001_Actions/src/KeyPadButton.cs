/*
 * Swaps between a normal and a pushed child object: pushed while the mouse is held on it, normal
 * on release, on leaving and at start.
 */
using UnityEngine;

public class KeyPadButton : MonoBehaviour 
{
    public GameObject pushed;
    public GameObject normal;
    
	// Use this for initialization
	void Start () 
    {
        SetPushed(false);	
	}

    void SetPushed(bool isPushed)
    {
        normal.active = !isPushed;
        pushed.active = isPushed;   
    }

    void OnMouseDown()
    {
       SetPushed(true); 
    }

    void OnMouseUp()
    {
        SetPushed(false);
    }

    void OnMouseExit()
    {
        SetPushed(false);   
    }
}
