/*
 * Deactivates its own window in Start, so it begins hidden.
 */
using UnityEngine;

public class DevelopersWindow : MonoBehaviour
{
    [SerializeField]
    private Toggle _developersToggle;

    [SerializeField]
    private Button _developersCloseButton;

    private void Start()
    {
		transform.Deactivate();
    }
    
}
