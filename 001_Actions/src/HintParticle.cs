/*
 * Spins the object about a fixed point and starts shrinking it after half a second. It destroys
 * itself once destroyTime has passed or as soon as the main camera moves from where it was at
 * Start.
 */
using System.Collections;
using UnityEngine;

public class HintParticle : MonoBehaviour
{
    public Transform child;
    public float speed = 0.1f;
    public float radius = 50.0f;
    public float time = 3.0f;
    public float destroyTime = 2.0f;

    private float timer;
    private Vector3 center = Vector3.zero;
    private float x = 70.0f;
    private Vector3 pos2 = new Vector3(0, 0, -30.0f);
    private Vector2 _cameraPosition;

    private bool alive = true;

    private void Awake()
    {
        child.localPosition = new Vector3(radius, 0, 0);
    }

    private void Start()
    {
        center.z = -30.0f;
        pos2.x = radius;
        timer = Time.time;
        _cameraPosition = Camera.main.transform.position;
        StartCoroutine(ShrinkAfterDelay());
    }

    private void Update()
    {
        transform.RotateAround(center, speed);

        // The cast drops z, so only x or y camera movement counts.
        if (_cameraPosition != (Vector2)Camera.main.transform.position)
        {
            Destroy(gameObject);
        }

        if (Time.time - timer > destroyTime && alive)
        {
            alive = false;
            Destroy(gameObject);
        }
    }

    private IEnumerator ShrinkAfterDelay()
    {
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(transform.Scale(Vector3.zero, time));
    }
}
