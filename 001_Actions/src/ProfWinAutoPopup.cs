/*
 * Popup that asks for a single profile name, prefilled from localized string 230, and creates that
 * profile. OnGUI draws the field and its own cursor texture, since the cursor camera is off while
 * the popup is open, and handles Return. AddProfile writes an empty save file if none exists and
 * makes the name current in the config. It then loads the profile, restores the cursor camera and
 * destroys the popup.
 */
using UnityEngine;
using System.IO;
using System;

using Object = UnityEngine.Object;

public class ProfWinAutoPopup : MonoBehaviour {
    [SerializeField]
    private GUISkin _skin;
    [SerializeField]
    private GameObject _newProfileOkButton;
    [HideInInspector]
    public TextMesh PlayerLabel;

    [SerializeField]
    private Texture2D _overGUICursor;

    private string _profileName = string.Empty;
    private string _initName = string.Empty;
    /// <summary>
    /// Keeps the default name fully selected until the text first differs from it; after that it
    /// stays false.
    /// </summary>
    private bool _flag_mustBeSelected = true;
    [SerializeField]
    private Vector2 _deltaDist = Vector2.zero;
    private float _guiIconSize = 48f;

    /**
     * Sets the default profile name and hides the cursor camera.
     */
    private void Start() {
        _profileName = _initName = Services.Localizator.GetString(230);
        Services.CursorCamera.enabled = false;
    }

    public void AddProfile() {
        // The path is the save folder, the name and the save extension; an existing file is kept,
        // otherwise an empty one is created and closed.
        string fileName = SaveLoad.GetSavePath() + "/" + _profileName + SaveLoad.SAVEFILE_EXTENSION;
        if(!File.Exists(fileName))
        {
            FileStream fs = File.Create(fileName);
            fs.Close();
        }
        // Select current name
        PlayerLabel.text = _profileName;
        Services.SaveLoad.Config.CurrentProfileName = _profileName;
        // Set current Profile
        Services.SaveLoad.SaveConfig();
        Services.SaveLoad.LoadCurrentProfile(true);
        Services.CursorCamera.enabled = true;

        Destroy(this.gameObject);
    }

    /**
     * Draws input window.
     */
    private void OnGUI() {
        float offsetY = -25f;
        // Anchors the field 95 world units above the object (120 plus the -25 offset); the screen
        // distance spanned by a 280×40 world step gives the field size.
        Vector3 referencePoint = new Vector3(transform.position.x, transform.position.y + 120 + 
            offsetY);
        Vector3 point = Camera.main.WorldToScreenPoint(referencePoint);
        
        Vector3 size = Camera.main.WorldToScreenPoint(new Vector3(
            referencePoint.x + 280, referencePoint.y + 40));
        size = size - point;            
        
        string controlName = "profileEdit";
        GUI.SetNextControlName(controlName);
        
        // The field is widened by 60 pixels and shifted 30 left to stay centered, and its top sits
        // at half the screen height.
        Rect rect = new Rect(
            point.x - (size.x / 2) - 30, 
            (Camera.main.pixelHeight / 2), 
            size.x + 60, 
            size.y + 8);
		
        GUI.SetNextControlName(controlName);
        
        // Return with a non-empty name submits immediately and skips the rest of this frame's
        // drawing.
        if(Event.current.Equals(Event.KeyboardEvent("return")) && !string.IsNullOrEmpty(_profileName)) {
            AddProfile();
            return;
        }
        // While an ExitWindow exists the field isn't drawn, so typing can't change the name.
        if(!(bool)FindObjectOfType(typeof(ExitWindow))) {
            _profileName = GUI.TextField(rect, _profileName, 16, _skin.textField);
        }
        if(_profileName == string.Empty) {
            _newProfileOkButton.SetActive(false);
        } else {
            _newProfileOkButton.SetActive(true);
        }
        GUI.FocusControl(controlName);
        if(_initName == _profileName && _flag_mustBeSelected) {
            TextEditor editor = (TextEditor)GUIUtility.GetStateObject(
                typeof(TextEditor), GUIUtility.keyboardControl);
            editor.SelectAll();
        }else{
            _flag_mustBeSelected = false;
        }
        // non text string parsing
        string filteredName = string.Empty;
        foreach(char c in _profileName) {
            if(char.IsLetterOrDigit(c) && 
                !char.IsWhiteSpace(c) &&
                c != '\r' && c != '\n')
                filteredName += c.ToString();
        }
        _profileName = filteredName;

        // Draws the replacement cursor at the mouse, offset by _deltaDist, 48 pixels square.
        GUI.DrawTexture(new Rect(Event.current.mousePosition.x - _deltaDist.x, Event.current.mousePosition.y - _deltaDist.y, _guiIconSize, _guiIconSize), _overGUICursor);
    }   
}
