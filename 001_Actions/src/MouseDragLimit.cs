/*
 * Lets the object be dragged. OnMouseDown stores the offset between the cursor's world point and
 * the object, and while the mouse is held, each Update moves the object to the cursor minus that
 * offset, clamped to fixed bounds.
 */
using UnityEngine;

public class MouseDragLimit : MonoBehaviour
{
    private bool _mouseIsDown = false;
    Vector3 _deltaCam = Vector3.zero;
	/// <summary>
	/// Both limits come from screen size at construction: a 1024x768 screen gives y limits
	/// 546..1184 and x limits -512..512.
	/// </summary>
	Vector2 _delta = new Vector2(-Screen.height/2 + 930, (Screen.height/2 )+ 800);
	Vector2 _delta2 = new Vector2(-Screen.width/2, Screen.width/2);

	void Start ()
	{
	}

    void OnMouseDown()
    {
        _mouseIsDown = true;
        _deltaCam = Camera.main.ScreenToWorldPoint (Input.mousePosition) - gameObject.transform.position;
    }

    void OnMouseUp()
    {
        _mouseIsDown = false;
    }
	
	void Update () 
    { 
		if (!_mouseIsDown) return;

		Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		Vector3 target = mousePos - _deltaCam;

		if (target.y < _delta.x)
			target.y = _delta.x;
		if (target.y > _delta.y)
			target.y = _delta.y;

		if (target.x < _delta2.x)
			target.x = _delta2.x;
		if (target.x > _delta2.y)
			target.x = _delta2.y;

		gameObject.transform.position = target;
    }
}
