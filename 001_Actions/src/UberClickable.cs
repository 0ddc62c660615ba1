using UnityEngine;

/// <summary>
/// For clicking two times before disappearing
/// </summary>
public class UberClickable : Action {

    //---Variables---
    private int _nClicks;

    //---Methods---
    private void OnMouseDown() {
        if(!enabled) return;
        // The object is destroyed on the second click, and OnDone(true) is reported right after.
        if( ++_nClicks == 2 ) {
            Destroy(gameObject);
            OnDone( true );
        }
    }
}
