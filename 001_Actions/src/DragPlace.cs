/*
 * Drop zone: tracks the Item inside its trigger and, on a left-button release, moves it to the
 * Satellite layer, parents it here and zeroes its localOrigin.
 */
using UnityEngine;

[RequireComponent(typeof (BoxCollider))]
[RequireComponent(typeof (BoxColliderGear))]
public class DragPlace : MonoBehaviour
{
    private Item _intruder;

    private void OnTriggerEnter(Collider other)
    {
        if (enabled)
        {
            // Each entry overwrites the last; a collider without an Item leaves null.
            _intruder = other.GetComponent<Item>();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (enabled)
            _intruder = null;
    }

    private void Update()
    {
        if (_intruder != null)
            if (Input.GetMouseButtonUp(0))
            {
                _intruder.gameObject.layer = LayerMask.NameToLayer("Satellite");
                _intruder.transform.parent = transform;
                _intruder.localOrigin = Vector3.zero;
            }
    }
}
