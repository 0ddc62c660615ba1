/*
 * When clicked while enabled, destroys its object and reports success through OnDone.
 */
using UnityEngine;

public class ClickToCollapse : Action
{
    private void OnMouseUp()
    {
        if (enabled == false)
            return;

        Destroy(gameObject);
        OnDone(true);
    }
}
