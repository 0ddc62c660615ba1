/*
 * Confirm dialog for deleting a profile. Start wires the Ok and Cancel buttons. Ok fires onOk with
 * the name of the profiles window's current profile, and either button then deactivates this
 * window. The profiles window can be set from outside through profilesWindow before Ok is pressed.
 */
using System;
using UnityEngine;

public class DeleteProfileWindow : MonoBehaviour
{
    [SerializeField]
    private Button _deleteProfileOkButton;

    [SerializeField]
    private Button _deleteProfileCancelButton;

    [SerializeField]
    private ProfilesWindow _profilesWindow;
    public ProfilesWindow profilesWindow { get { return _profilesWindow; } set { _profilesWindow = value; } }

    /// <summary>
    /// Raised with this window's game object as the sender.
    /// </summary>
    public event Handler<ProfilesWindow.ProfileName> onOk;

    # region Monobehaviours

    private void Start()
    {
        _deleteProfileOkButton.onClick += OnOk;

        _deleteProfileCancelButton.onClick += OnCancel;
    }

    # endregion

    #region Events

    protected void OnOk (GameObject sender, EventArgs e)
    {
		// The profile name is sent as its label is named, e.g. "Profile2" stays "Profile2".
		EventExtensions.Fire(onOk, gameObject, new ProfilesWindow.ProfileName(_profilesWindow.currentProfile.name));
        // The event fires before the window is deactivated.
        transform.Deactivate();
    }

    protected void OnCancel (GameObject sender, EventArgs e)
    {
        transform.Deactivate();
    }
    #endregion
}
