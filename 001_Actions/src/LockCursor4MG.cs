/*
 * After SetFlag(true), each frame locks the cursor when it is within 10 pixels of the left, right
 * or top edge, or in the bottom fifth of the screen, and unlocks it elsewhere.
 */
using UnityEngine;

public class LockCursor4MG : MonoBehaviour {

	Vector3 mousePosition = new Vector3();
	bool activate = false;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

		if (activate)
		{
			mousePosition = Input.mousePosition;
			
			if (mousePosition.x < 10)
			{
				Screen.lockCursor = true;
			}
			else
				if (mousePosition.x > Screen.width - 10)
			{
				Screen.lockCursor = true;
			}
			else
				if (mousePosition.y > Screen.height - 10)
			{
				Screen.lockCursor = true;
			}
			else
				if (mousePosition.y < Screen.height/5)
			{
				Screen.lockCursor = true;
			}
			else
				Screen.lockCursor = false;
		}

	}

	public void SetFlag(bool flag)
	{
		// Passing false stops the checks but leaves the last lock state as it was.
		activate = flag;
	}
}
