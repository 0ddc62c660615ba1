using UnityEngine;
using System;
using System.Linq;
using System.IO;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Builds one label per ".save" file in the save folder, oldest first, up to _profileSlotLimit. The
/// selected name is kept in Services.SaveLoad.Config. The class is its own comparer so Awake can
/// sort the files by creation time.
/// </summary>
public class ProfilesWindow : MonoBehaviour, IComparer<FileInfo>
{
    /*
        Create the profiles reading the save folder, the user profile will be stored in this folder
    */
    private string _profileName = string.Empty, _nameForAllSelection = string.Empty;
    [SerializeField]
    private GameObject _createButton, _deleteButton;
    [SerializeField]
    private int _profileSlotLimit = 7;
    [SerializeField]
    private GameObject _profileNewCreator, _profileLabelPrefab, _bullet;
    private bool _flag_mustBeSelected, _creatingProfile, _canceled;
    [SerializeField]
    private Vector3 _labelLocalPosition = new Vector3(-40f, 130f, -2f);
    [SerializeField]
    private Vector3 _labelOffset = new Vector3(0f, -40f, 0f);
    private float _timeSelectorTween;
    private ProfileLabel _currentProfile;
    [SerializeField]
    private GUISkin _skin;
    private List<ProfileLabel> _profileList = new List<ProfileLabel>();
    [HideInInspector]
    public TextMesh PlayerName;

    [SerializeField]
    private Texture2D _overGUICursor;
    private bool _showOver;
    [SerializeField]
    private Vector2 _deltaDist = Vector2.zero;
    private float _guiIconSize = 48f;
    [SerializeField]
    private GameObject _newProfileOkButton, _nameCheckPrefab;
    private GameObject _nameCheckWindow;

    /// <summary>
    /// Emitted when the profile list is empty
    /// </summary>
    public event Handler onEmptyProfileList;
    /// <summary>
    /// Emitted when the component Start
    /// </summary>
    public event Handler onStarted;
    /// <summary>
    /// Emitted when the component OnDestroy
    /// </summary>
    public event Handler onDestroyed;

    /// <summary>
    /// Return if the profile collection is empty
    /// </summary>
    public bool empty
    {
        get
        {
            return _profileList.Count == 0;
        }
    }
    /// <summary>
    /// Get or set the current user profile
    /// </summary>
    public ProfileLabel currentProfile
    {
        get
        {
            return _currentProfile;
        }
        set
        {
            // Start may have hidden the bullet when there were no profiles, so it is shown again
            // before any selection.
            if (!_bullet.gameObject.active)
            {
                _bullet.transform.Activate();
            }
            if (value != null)
            {
                // The bullet sits 3 units above the label, e.g. a label at y 90 puts it at 93.
                float newY = value.transform.localPosition.y + 3f;
                iTween.MoveTo(_bullet, iTween.Hash("y", newY, "time", _timeSelectorTween, "islocal", true));
                // The first move uses a time of 0, so the bullet snaps into place on open. Every
                // later move tweens over half a second.
                _timeSelectorTween = .5f;
                Services.SaveLoad.Config.CurrentProfileName = value.name;
                _currentProfile = value;
            }
            else
            {
                // A null value only clears the stored name. _currentProfile keeps its previous
                // label.
                Services.SaveLoad.Config.CurrentProfileName = string.Empty;
            }
        }
    }
    /// <summary>
    /// Get the profile window's profile slot limit
    /// </summary>
    public int profileSlotLimit
    {
        get { return _profileSlotLimit; }
    }
    /// <summary>
    /// Get the localPosition of the profile labels
    /// </summary>
    public Vector3 labelLocalPosition
    {
        get
        {
            return _labelLocalPosition;
        }
    }
    /// <summary>
    /// Get the offset of each profile label
    /// </summary>
    public Vector3 labelOffset
    {
        get
        {
            return _labelOffset;
        }
    }
    /// <summary>
    /// Get the profile list loaded from the user profile save folder
    /// </summary>
    public List<ProfileLabel> profileList
    {
        get
        {
            return _profileList;
        }
    }
    /// <summary>
    /// MonoBehaviour implementation
    /// </summary>
    private void Awake()
    {
        // Create all the profiles found in the save path
        string[] files = Directory.GetFiles(SaveLoad.GetSavePath(), "*.save", SearchOption.AllDirectories);
        List<FileInfo> fileinfo = new List<FileInfo>();
        foreach (string file in files)
        {
            fileinfo.Add(new FileInfo(file));
        }
        // Creation-time order decides which labels fit under the slot limit and where each is
        // placed. Files past the limit get no label.
        fileinfo.Sort(Compare);
        foreach (FileInfo info in fileinfo)
        {
            // Every ".save" in the file name is stripped, e.g. "Hero.save" gives "Hero".
            AddProfile(info.Name.Replace(info.Extension, string.Empty));
        }
    }
    /// <summary>
    /// MonoBehaviour implementation
    /// </summary>
    private void Start()
    {
        // With no profiles, the bullet and both buttons are hidden at once, without animation.
        if (_profileList.Count == 0)
        {
            onEmptyProfileList.Fire(gameObject, EventArgs.Empty);
            _bullet.transform.Deactivate();
            ActivateButton(_createButton, false, false);
            ActivateButton(_deleteButton, false, false);
        }
        UpdateView();
        // If the saved name matches no label, nothing is selected. If no name is saved, the oldest
        // profile is selected.
        if (!string.IsNullOrEmpty(Services.SaveLoad.Config.CurrentProfileName))
        {
            foreach (ProfileLabel label in _profileList)
            {
                if (label.name == Services.SaveLoad.Config.CurrentProfileName)
                {
                    currentProfile = label;
                }
            }
        }
        else if (_profileList.Count > 0)
        {
            currentProfile = _profileList[0];
        }
        onStarted.Fire(gameObject, EventArgs.Empty);
    }
    /// <summary>
    /// A button is shown or hidden by its scale, where zero means hidden. When animated it takes
    /// 0.25 s, easing out on show and linear on hide.
    /// </summary>
    private void ActivateButton(GameObject button, bool activate, bool animate)
    {
        if (animate)
        {
            iTween.ScaleTo(button, iTween.Hash(
                "scale", activate ? Vector3.one : Vector3.zero,
                "time", .25f,
                "easetype", activate ? iTween.EaseType.easeOutBack : iTween.EaseType.linear ));
        }
        else
        {
            button.transform.localScale = activate ? Vector3.one : Vector3.zero;
        }
    }
    public void SetPlayerLabelName()
    {

    }
    /// <summary>
    /// IComparer implementation, allow sorting in the FileInfo list
    /// </summary>
    /// <param name="x">Left operand to compare</param>
    /// <param name="y">Right operand to compare</param>
    /// <returns>Sort order</returns>
    public int Compare(FileInfo x, FileInfo y)
    {
        // compare the creation time
        if (File.GetCreationTime(x.FullName) < File.GetCreationTime(y.FullName))
            return -1;
        if (File.GetCreationTime(x.FullName) > File.GetCreationTime(y.FullName))
            return 1;
        return 0;
    }
    /// <summary>
    /// Launch a new profile creation window
    /// </summary>
    /// <param name="sender">Emmitter object</param>
    /// <param name="e">Event information</param>
    public void OnNew(GameObject sender, EventArgs e)
    {
        // With the software cursor, its camera is turned off while the name field is open. OnGUI
        // draws _overGUICursor at the mouse instead, and AddProfile turns the camera back on.
        if (!Services.SaveLoad.CurrentProfile.IsSystemCursor)
        {
            _showOver = true;
            Services.CursorCamera.enabled = false;
        }
        _creatingProfile = true;
        _profileName = Services.Localizator.GetString(230);
        // Remembers the default name so OnGUI keeps it fully selected until the player edits it.
        _nameForAllSelection = _profileName;
        _flag_mustBeSelected = true;
        // Brings the creator panel forward. AddProfile(GameObject, ProfileName) puts it back at z
        // 1.
        _profileNewCreator.transform.localPosition = new Vector3(0f, 0f, -2f);
    }
    /// <summary>
    /// Add a profile to the window's profile list
    /// </summary>
    /// <param name="profileName">Name of the profile without extension</param>
    protected void AddProfile(string profileName)
    {
        // True means the name is already taken. Empty, duplicate or over-limit names add nothing,
        // but the steps after the if block still run.
        bool profileExists = false;
        if (!string.IsNullOrEmpty(profileName) && _profileList.Count < _profileSlotLimit)
        {
			
            foreach (ProfileLabel label in _profileList)
            {
                if (label.name == profileName)
                {
                    profileExists = true;
                    break;
                }
            }
            if (!profileExists)
            {
                ProfileLabel newLabel = ((GameObject)Instantiate(_profileLabelPrefab)).GetComponent<ProfileLabel>();
                newLabel.onSelect += SelectProfile;
                newLabel.name = profileName;
                newLabel.SetName(profileName);
                newLabel.transform.parent = transform;
                //
                //  Add the profile to the window
                //
                _profileList.Add(newLabel);
                /*
                    Add the profile
                    Create user profile file data file
                */
                string path = SaveLoad.GetSavePath() + "/" + profileName + SaveLoad.SAVEFILE_EXTENSION;
                // An existing save is never overwritten. Only a missing file is created, empty.
                if (!File.Exists(path))
                {
                    FileStream stream = File.Create(path);
                    stream.Close();
                }
            }
            UpdateView();
        }
        // These button updates run even when nothing was added. With exactly one profile, both
        // buttons show again, which covers the first profile after an empty list.
        if (_profileList.Count == _profileSlotLimit)
        {
            ActivateButton(_createButton, false, true);
        }
        if (_profileList.Count == 1)
        {
            
            ActivateButton(_deleteButton, true, true);
            ActivateButton(_createButton, true, true);
        }
        // Clearing this closes the name field drawn in OnGUI.
        _creatingProfile = false;
        if (_showOver)
        {
            _showOver = false;
            Services.CursorCamera.enabled = true;
        }
    }
    /// <summary>
    /// Selects the label with the given name. If the name was rejected and no label has it, the
    /// selection stays as it was.
    /// </summary>
    public void AddProfile(GameObject sender, ProfileName e)
    {
        _profileNewCreator.transform.localPosition = new Vector3(0f, 0f, 1f);
        AddProfile(e.profileName);
        foreach (ProfileLabel label in _profileList)
        {
            if (label.name == e.profileName)
            {
                currentProfile = label;
            }
        }

    }
    /// <summary>
    /// Add a profile to the window's profile list
    /// </summary>
    /// <param name="sender">Emmitter object</param>
    /// <param name="e">Event information</param>
    public void AddProfile(GameObject sender, EventArgs e)
    {
        AddProfile(_profileName);
        foreach (ProfileLabel label in _profileList)
        {
            if (label.name == _profileName)
            {
                currentProfile = label;
            }
        }
    }
    /// <summary>
    /// Remove a profile
    /// </summary>
    /// <param name="profileName">Name of the profile without extension</param>
    public void RemoveProfile(string profileName)
    {
        // Names in the list are unique, so at most one label matches.
        for (int i = 0; i < _profileList.Count; ++i)
        {
            if (_profileList[i].name == profileName)
            {
                // Checked before removal: the list was full, so creating becomes possible again.
                if (_profileList.Count == _profileSlotLimit)
                {
                    ActivateButton(_createButton, true, true);
                }
                /*
                     remove the profile file
                */
                string path = SaveLoad.GetSavePath() + "/" + profileName + SaveLoad.SAVEFILE_EXTENSION;
                File.Delete(path);
                Destroy(_profileList[i].gameObject);
                _profileList.Remove(_profileList[i]);
                UpdateView();
                // Selects the label that moved into the freed index, else the one before it, else
                // none.
                if (i < _profileList.Count)
                {
                    currentProfile = _profileList[i];
                }
                else if (i - 1 > -1)
                {
                    currentProfile = _profileList[i - 1];
                }
                else
                {
                    currentProfile = null;
                }
            }
        }
        // Removing the last profile opens name entry right away and hides both buttons.
        if (empty)
        {
            currentProfile = null;
            OnNew(gameObject, EventArgs.Empty);
            ActivateButton(_createButton, false, true);
            ActivateButton(_deleteButton, false, true);
        }
    }
    /// <summary>
    /// Remove a profile
    /// </summary>
    /// <param name="sender">Emmitter object</param>
    /// <param name="e">Event information</param>
    public void RemoveProfile(GameObject sender, ProfileName e)
    {
        RemoveProfile(e.profileName);
    }
    protected void SelectProfile(GameObject sender, EventArgs e)
    {
        currentProfile = sender.GetComponent<ProfileLabel>();
    }
    protected void UpdateView()
    {
        foreach (ProfileLabel label in _profileList)
        {
            // Label y is base y plus offset.y times index. With the defaults, index 2 gives 130 +
            // (-40 * 2) = 50.
            label.transform.localPosition = new Vector3(labelLocalPosition.x, labelLocalPosition.y + labelOffset.y * _profileList.IndexOf(label), labelLocalPosition.z);
        }
    }
    /// <summary>
    /// MonoBehaviour implementation
    /// </summary>
    private void Update()
    {
        if (_profileList.Count == 0)
        {
            _bullet.gameObject.active = false;
        }
        else if (!_creatingProfile)
        {
           
        }
    }
    /// <summary>
    /// Save the current profile
    /// </summary>
    private void OnOk(GameObject sender, EventArgs e)
    {
        // Unity destroys the object at the end of the frame, so gameObject is still usable for the
        // event and the save below.
        Destroy(gameObject);
        onDestroyed.Fire(gameObject, EventArgs.Empty);
        // Save the configuration file where the current _currentProfile is stored
        Services.SaveLoad.SaveConfig();
    }
    private void OnDelete(GameObject sender, EventArgs e)
    {
        // Requires a current profile. Its label is named after the profile, so the name is looked
        // up as it is.
        RemoveProfile(new ProfileName(currentProfile.name).profileName);
    }
    void OnGUI()
    {
        if (_creatingProfile && Camera.main != null)
        {
            Vector3 zero = Vector3.zero;
            Vector3 originOnScreen = Camera.main.WorldToScreenPoint(zero);
            Vector3 fieldSize = Camera.main.WorldToScreenPoint(new Vector3(zero.x + (320f), zero.y + 40f));
            fieldSize -= originOnScreen;
            String controlName = "profileEdit";

            GUI.SetNextControlName(controlName);
            // Centered on the projected world origin, at half screen height. It is the projected
            // size of 320 by 40 world units, plus 60 px of width and 8 px of height.
            Rect position = new Rect((originOnScreen.x - (fieldSize.x / 2f) - 30f), (Camera.main.pixelHeight / 2f), fieldSize.x + 60f, fieldSize.y + 8f);

            GUI.SetNextControlName(controlName);

            if (_profileName == string.Empty)
            {
                _newProfileOkButton.SetActive(false);
            }
            else
            {
                _newProfileOkButton.SetActive(true);
            }
            if (Event.current.Equals(Event.KeyboardEvent("return")))
            {
                if (!string.IsNullOrEmpty(_profileName))
                {
                    // Return is ignored while a name-check dialog exists. Unity reports a
                    // destroyed dialog as null.
                    if (_nameCheckWindow == null)
                    {
                        Invoke_CreatePress();
                        return;
                    }
                }
            }
            if (Event.current.Equals(Event.KeyboardEvent("escape")) && profileList.Count > 0)
            {
                // Escape cancels by re-adding the current name (none when nothing is selected). It
                // is a duplicate or empty, so nothing is created, but the panel closes, the flags
                // reset and the selection stays as it was.
                AddProfile(gameObject, new ProfileName(currentProfile != null ? currentProfile.name : string.Empty));
                return;
            }
            // While an ExitWindow exists, the field is not drawn, so typing does not change the
            // name.
            if (FindObjectOfType(typeof(ExitWindow)) == false)
            {
                _profileName = GUI.TextField(position, _profileName, 13, _skin.textField);
            }
            GUI.FocusControl(controlName);
            // Keeps the default name selected so the first keystroke replaces it. Once the text
            // differs, the flag drops for good.
            if (((_nameForAllSelection == _profileName) && _flag_mustBeSelected))
            {
                TextEditor editor = (TextEditor)GUIUtility.GetStateObject(typeof(TextEditor), GUIUtility.keyboardControl);
                editor.SelectAll();
            }
            else
            {
                _flag_mustBeSelected = false;
            }
            string filteredName = string.Empty;
            // Only letters and digits survive, e.g. "My Hero 2!" becomes "MyHero2". The file path
            // is built from this name.
            foreach (char character in _profileName)
            {
                if ((((char.IsLetterOrDigit(character) && !char.IsWhiteSpace(character)) && (character != '\r')) && (character != '\n')))
                {
                    filteredName += character.ToString();
                }
            }
            _profileName = filteredName;
            if (_showOver)
            {
                GUI.DrawTexture(new Rect((Event.current.mousePosition.x - _deltaDist.x), (Event.current.mousePosition.y - _deltaDist.y), _guiIconSize, _guiIconSize), _overGUICursor);
            }
        }
    }

    public void Invoke_CreatePress()
    {
        bool profileExists = false;
        // A taken name spawns the name-check prefab instead. An empty name or a full list does
        // nothing.
        if (!string.IsNullOrEmpty(_profileName) && _profileList.Count < profileSlotLimit)
        {

            foreach (ProfileLabel label in _profileList)
            {
                if (label.name == _profileName)
                {
                    profileExists = true;
                    break;
                }
            }
            if (profileExists)
            {
                _nameCheckWindow = (GameObject)Instantiate(_nameCheckPrefab);
            }
            else
            {
                AddProfile(gameObject, new ProfileName(_profileName));
            }
        }
    }
    public void Invoke_NewPress()
    {
        OnNew(null, EventArgs.Empty);
    }
    public void Invoke_DeletePress()
    {
        OnDelete(null, EventArgs.Empty);
    }
    public void Invoke_DONE()
    {
        OnOk(null, EventArgs.Empty);
        // The selected profile must be loaded before its Name is read for the greeting.
        Services.SaveLoad.LoadCurrentProfile(false);
        PlayerName.text = Services.Localizator.GetString(342) + " " + Services.SaveLoad.CurrentProfile.Name + "!";
    }
    public class ProfileName : EventArgs
    {
        public string profileName;
        public ProfileName(string profileName)
        {
            this.profileName = profileName;
        }
    }
}
