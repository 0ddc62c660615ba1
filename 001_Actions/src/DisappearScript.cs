/*
 * One-shot helper: runs a recursive disappear over Time seconds (0.5 by default), then destroys
 * the whole object if DestroyOnFinish is set, otherwise only this component.
 */
using System.Collections;
using UnityEngine;

public class DisappearScript : MonoBehaviour
{
    private bool _destroy;
    private float _time = 0.5f;

    public float Time
    {
        get { return _time; }
        set { _time = value; }
    }

    public bool DestroyOnFinish
    {
        get { return _destroy; }
        set { _destroy = value; }
    }

    private IEnumerator Start()
    {
        yield return StartCoroutine(gameObject.DisappearRecursively(_time));
        if (_destroy)
            Destroy(gameObject);
        else
            Destroy(this);
    }
}
