using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Позволяет ждать конца выполнения корутины. Обервает корутину в объект и дестроит ее после завершения.
/// </summary>
public class CoroutineHelper : MonoBehaviour
{	    
    /// <summary>
    /// Runs the routine, destroys this component and then raises onFinished; a listener can expect
    /// the component to be gone.
    /// </summary>
    public IEnumerator WaitForEnd(IEnumerator routine) {
        yield return StartCoroutine(routine);
        
		Destroy(this);
        
        if(onFinished != null) {
            onFinished(gameObject, EventArgs.Empty);
        }
    }    
    public event Handler onFinished;
	
}
