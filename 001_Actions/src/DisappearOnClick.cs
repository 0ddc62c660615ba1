/*
 * On any key or mouse press, fades the object with DisappearRecursively over _time seconds, then
 * destroys it once the fade ends.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Disappears the gameObject on key/mouse press.
/// </summary>
public class DisappearOnClick : MonoBehaviour {
    [SerializeField] private float _time = 0.5f;

    //---Methods---
    private void Update() {
        if( Input.anyKeyDown ) {
            StartCoroutine( Job() );
        }
    }

    private IEnumerator Job() {
        yield return StartCoroutine( gameObject.DisappearRecursively( _time ) );
        Destroy( gameObject );
    }
}
