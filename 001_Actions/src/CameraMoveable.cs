/*
 * Edge-scrolls the camera. Each LateUpdate checks the mouse against a margin-pixel band along
 * every screen edge and calls the matching move. Each move shifts the position by speed unless
 * that step would cross its bound.
 */
using UnityEngine;

public class CameraMoveable : MonoBehaviour
{
	
    public float speed;
    public float sceneWidth;
    public float sceneHeight;
	public float margin;

    void Start()
    {

    }

    void Update()
    {

    }

    // LateUpdate is called last
    void LateUpdate()
    {
        if (Input.mousePosition.x > Screen.width - margin)
            MoveRight();

        if (Input.mousePosition.x < margin)
            MoveLeft();

        if (Input.mousePosition.y > Screen.height - margin)
            MoveUp();

        if (Input.mousePosition.y < margin)
            MoveDown();
    }

    public void MoveLeft()
    {
        // A step that would cross the bound is skipped whole, so the camera can stop up to speed
        // short of it.
        if (gameObject.transform.position.x - speed < 0)
            return;

        gameObject.transform.position += new Vector3(-speed, 0, 0);
    }

    public void MoveRight()
    {
        // Example: with sceneWidth 2000, screen width 1024 and speed 10, rightward moves stop once
        // x passes 966.
        if (gameObject.transform.position.x + speed + Screen.width > sceneWidth)
            return;

        gameObject.transform.position += new Vector3(speed, 0, 0);
    }

    public void MoveUp()
    {
        if (gameObject.transform.position.y - speed < 0)
            return;

        gameObject.transform.position += new Vector3(0, -speed, 0);
    }

    public void MoveDown()
    {
        if (gameObject.transform.position.y + speed + Screen.height > sceneHeight)
            return;

        gameObject.transform.position += new Vector3(0, speed, 0);
    }
}
