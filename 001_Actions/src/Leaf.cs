/*
 * Drifts a leaf each frame by a random base velocity plus a rotation-driven sway while spinning
 * it. Past 1.4 times half the screen width, it restarts at the left edge with fresh random values.
 */
using UnityEngine;

public class Leaf : MonoBehaviour
{
    public FallingLeafs fallingLeafs;
    private Vector2 speed;
    private float angularSpeed;
    private int width;

    void Start()
    {
        InitVelocity();
        width = Screen.width;
        InitPosition();
    }

    private void InitVelocity()
    {
        // Reversed bounds still work: x speed falls between 50 and 100, y between -100 and -50.
        speed = new Vector2(Random.Range(100f, 50f), Random.Range(-50f, -100f));
        angularSpeed = Random.Range(20f, 30f);
    }

    private void InitPosition()
    {
        // With width 1024 the start x spans -512 to 511, as the int Random.Range excludes its max.
        transform.localPosition = new Vector3(Random.Range(-width / 2, width / 2), Random.Range(-350, 350), 0);
        transform.localEulerAngles = new Vector3(0, 0, Random.Range(0, 360));
    }

    private void ReInit()
    {
        transform.localPosition = new Vector3(-width / 2, Random.Range(-350, 350), 0);
        transform.localEulerAngles = new Vector3(0, 0, Random.Range(0, 360));

        InitVelocity();
    }

    void Update()
    {
        Vector3 toPos = transform.position;
        toPos.x += speed.x * Time.deltaTime * 1.2f + Mathf.Cos(transform.localEulerAngles.z * Mathf.Deg2Rad) * Time.deltaTime * 10;
        // Abs keeps the sway's vertical part pointing up, so it only slows the fall.
        toPos.y += speed.y * Time.deltaTime * 1.2f + (Mathf.Abs(Mathf.Sin(transform.localEulerAngles.z * Mathf.Deg2Rad) * Time.deltaTime * 100));
        
        Vector3 toRot = transform.localEulerAngles;
        toRot.z += angularSpeed * Time.deltaTime;

        transform.localEulerAngles = toRot;
        transform.position = toPos;

        if (toPos.x >= (width / 2) * 1.4f)
        {
            ReInit();
        }
    }
}
