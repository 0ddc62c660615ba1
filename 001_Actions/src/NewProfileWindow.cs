/*
 * Text-entry window for a new profile name, drawn with immediate-mode GUI. OnGUI draws the field
 * and enables or disables the OK and Cancel buttons. OnOk, reached by a button or by Enter in
 * Update, fires onOk with the name and hides the window. OnCancel hides it and sets a flag so the
 * next OnGUI clears the name.
 */
using UnityEngine;

/**
 * Component to build window for profiles.
 */
public class NewProfileWindow : MonoBehaviour {
    [SerializeField]
    private Button _profilesNewButton;
    [SerializeField]
    private Button _newProfileOkButton;
    [SerializeField]
    private Button _newProfileCancelButton;
    [SerializeField]
    private ProfilesWindow _profilesWindow;
    [SerializeField]
    private GUISkin _skin;

    /// <summary>
    /// Set by OnCancel and consumed in OnGUI, so a canceled name doesn't reappear when the window
    /// is shown again.
    /// </summary>
    private bool _canceled;
    private string _name = string.Empty;
    
    public event Handler<ProfilesWindow.ProfileName> onOk;

    private void Start() {
        transform.Deactivate();
    }

    /**
     * Sets new player name.
     */
    protected void OnOk(GameObject sender, System.EventArgs e) {
        onOk.Fire(this.gameObject, new ProfilesWindow.ProfileName(_name));
        _name = string.Empty;
        transform.Deactivate();
    }

    /**
     * Closes input window.
     */
    protected void OnCancel(GameObject sender, System.EventArgs e) {
        _canceled = true;
        transform.Deactivate();
    }

    /**
     * Draws input window.
     */
    private void OnGUI() {
        Vector3 point = Camera.main.WorldToScreenPoint(new Vector3(-15, 95f));

        Vector3 size = new Vector3(160, 40);
        
        string controlName = "profileEdit";
        GUI.SetNextControlName(controlName);
        // Centers a 160×40 box on the world point; GUI y runs downward from the top, so screen y
        // is flipped against pixelHeight.
        Rect rect = new Rect(point.x - size.x / 2, 
            Camera.main.pixelHeight - (point.y + size.y / 2), 
            size.x, 
            size.y);
		
        GUI.SetNextControlName(controlName);
        
        // CLEANING
        if(_canceled) {
            _name = string.Empty;
            _canceled = false;
        }

        // The field accepts at most 10 characters.
        _name = GUI.TextField(rect, _name, 10, _skin.textField);
        
        if(_name == string.Empty) {
            _newProfileOkButton.enabled = false;
        } else {
            _newProfileOkButton.enabled = true;
        }
        
        // Cancel is off while no profile exists, so the first profile must be named.
        if(_profilesWindow.profileList.Count == 0) {
            _newProfileCancelButton.enabled = false;
        } else {
            _newProfileCancelButton.enabled = true;
        }
        
        GUI.FocusControl(controlName);

        // non text string parsing
        string filteredName = string.Empty;
        // Keeps letters and digits only, so "Jo 2!" becomes "Jo2"; the name passed to onOk never
        // carries spaces or punctuation.
        foreach (char c in _name) {
            if (char.IsLetterOrDigit(c) && 
                !char.IsWhiteSpace(c) &&
                c != '\r' && c != '\n')
                filteredName += c.ToString();
        }
        _name = filteredName;
    }

    /**
     * Looks for input keys.
     */
    private void Update() {
        // Enter confirms like the OK button, so only while the name is not empty.
        if(_name != string.Empty && (Input.GetKeyDown(KeyCode.Return) || 
            Input.GetKeyDown(KeyCode.KeypadEnter)))
            OnOk(this.gameObject, System.EventArgs.Empty);
    }
}
