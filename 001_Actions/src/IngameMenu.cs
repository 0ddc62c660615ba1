/*
 * Wires three serialized buttons of an in-game menu: one closes the menu, and the other two each
 * spawn a prefab as a child of the menu at a fixed local offset. Closing fires onDestroyed before
 * the game object is destroyed, so listeners run while the menu still exists.
 */
using System;
using UnityEngine;

public class IngameMenu : MonoBehaviour
{
    [SerializeField]
    private Button _backToGameButton;
    [SerializeField]
    private Button _optionsButton;
    [SerializeField] 
    private Button _saveAndExitButton;
    [SerializeField]
    private GameObject _exitToMenuDialogPrefab;
    [SerializeField]
    private GameObject _optionsWindowPrefab;
	

    public event Handler onDestroyed;

    /// <summary>
    /// All three buttons must be assigned in the inspector before Awake runs, or the subscriptions
    /// throw.
    /// </summary>
    private void Awake()
    {
        _backToGameButton.onClick += Destroy;
        _optionsButton.onClick += CreateOptionsWindow;
        _saveAndExitButton.onClick += CreateExitDialog;
    }

    private void CreateOptionsWindow(GameObject sender, EventArgs e)
    {
        // Each click makes a new instance, named after the prefab so the clone has no "(Clone)"
        // suffix.
        var optionsWindowInstance = (GameObject)Instantiate(_optionsWindowPrefab);

        optionsWindowInstance.name = _optionsWindowPrefab.name;

        optionsWindowInstance.transform.parent = transform;

        optionsWindowInstance.transform.localPosition = new Vector3(-95f, 47f, -5f);
    }

    private void CreateExitDialog(GameObject sender, EventArgs e)
    {
        var exitToMenuInstance = (GameObject)Instantiate(_exitToMenuDialogPrefab);

        exitToMenuInstance.name = _exitToMenuDialogPrefab.name;

        exitToMenuInstance.transform.parent = transform;

        exitToMenuInstance.transform.localPosition = new Vector3(130f, -25f, -5f);
    }

    /// <summary>
    /// This handler shares its name with Object.Destroy; the one-argument call below resolves to
    /// Unity's method, not back to this one.
    /// </summary>
    private void Destroy(GameObject sender, EventArgs e)
    {
        onDestroyed.Fire(gameObject, EventArgs.Empty);

        Destroy(gameObject);
    }
}
