/*
 * Pins the collider's world-space z to depth by offsetting its centre against the transform's z,
 * e.g. z 5 gives centre -5, and reapplies depth 0 every physics step.
 */
using UnityEngine;

[RequireComponent(typeof (BoxCollider))]
public class BoxColliderGear : MonoBehaviour
{
    private BoxCollider _collider;

    public int depth
    {
        get { return (int) (_collider.center.z + transform.position.z); }
        set { _collider.center = new Vector3(_collider.center.x, _collider.center.y, -transform.position.z + value); }
    }

    private void Awake()
    {
        _collider = GetComponent<BoxCollider>();
        depth = 0;
    }

    private void FixedUpdate()
    {
        depth = 0;
    }
}
