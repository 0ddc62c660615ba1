/*
 * One-shot helper: runs a recursive appear over Time seconds (0.5 by default), then removes only
 * this component.
 */
using System.Collections;
using UnityEngine;

public class AppearScript : MonoBehaviour
{
    private float _time = 0.5f;

    public float Time
    {
        get { return _time; }
        set { _time = value; }
    }

    private IEnumerator Start()
    {
        yield return StartCoroutine(gameObject.AppearRecursively(_time));
        Destroy(this);
    }
}
