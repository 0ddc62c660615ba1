/*
 * Drives the main menu's Play flow. Awake caches the PlayMakerFSM and colors the player label.
 * OnPlayHandler then either opens the profiles window, sends FSM events for a game-mode choice or
 * new game plus, or starts OnPlay. OnModeOk stores the chosen mode and also ends in OnPlay, which
 * fades a quad to opaque and loads the profile's level. Both profile windows created here receive
 * the menu's player label TextMesh.
 */
using System.Collections;
using System;

using UnityEngine;

using Object = UnityEngine.Object;

/**
 * Behaviour attached to Main menu parent object.
 */
public class Menu : MonoBehaviour {
    [SerializeField]
    private TextMesh _playerLabel;

    [SerializeField]
    private GameObject _profilesWindowPrefab;
    [SerializeField]
    private GameObject _profilesAuto;
    [SerializeField]
    private GameObject _servicesPrefab;
    [SerializeField]
    private GameObject _fadeObjectPrefab;
    [SerializeField]
    private GameObject _errorWinPrefab;

    private GameObject _profilesWindow;
    private PlayMakerFSM _fsm;
    /// <summary>
    /// True until the first Play press; only that first press checks for the unnamed-player label.
    /// </summary>
    private bool _fEnter = true;

    public event Handler onDisableControls;
    public event Handler onEnableControls;

    private Color playerLabelColor { get { return Color.white; } }

    /**
     * Gets the menu FSM and colors the player label.
     */
    private void Awake() {
        _fsm = GetComponent<PlayMakerFSM>();
        _playerLabel.renderer.material.color = playerLabelColor;
    }

    private void Start() { }
    
    private void OnPlayHandler() {
        Services.HUDCamera.enabled = false;

        // On the first press only, a label still equal to localized string 30 means no profile is
        // named yet: the FSM gets "Done" and the profiles window opens instead of a profile being
        // loaded.
        if(_fEnter) {
            _fEnter = false;
            string noname = Services.Localizator.GetString(30);
            if(noname == _playerLabel.text) {
                _fsm.Fsm.Event("Done");
                CreateProfilesWindow();
                return;
            }
        }
        Services.SaveLoad.LoadCurrentProfile(false);
        
        // A corrupt-data flag only adds an error window; the checks below still run.
        if(Convert.ToBoolean(Services.SaveLoad.CurrentProfile.Hash["isDataCorrupt"])) {
            GameObject error = Instantiate(_errorWinPrefab) as GameObject;
        }
        
        // A profile without a game mode is routed to the FSM's mode choice instead of starting
        // play.
        if(Services.SaveLoad.CurrentProfileGameMode() == GameMode.NotSigned) {
            _fsm.Fsm.Event("ShowGameMode");
            return;
        }
        
        if(Convert.ToBoolean(Services.SaveLoad.CurrentProfile.Hash["isGameOver"])) {
            _fsm.Fsm.Event("NewGamePlus");
            return;
        }

        StartCoroutine(OnPlay());
    }

    /**
     * Need to set game mode.
     */
    private void OnModeOk(string gameModeStr) {
        Services.SaveLoad.LoadCurrentProfile(false);
        // Any string other than "Casual" or "Expert" falls to the last branch.
        if(gameModeStr == "Casual")
            Services.SaveLoad.CurrentProfile.GameMode = GameMode.Casual;
        else if(gameModeStr == "Expert")
            Services.SaveLoad.CurrentProfile.GameMode = GameMode.Advanced;
        else
            Services.SaveLoad.CurrentProfile.GameMode = GameMode.Expert;
        Services.SaveLoad.CurrentProfile.Hash["isDataCorrupt"] = false;
        
        StartCoroutine(OnPlay());
    }

    /**
     * Loads new scene.
     */
    protected IEnumerator OnPlay() {
        // -1 means no saved level, so play starts at scene 3; scenes 1 and 2 are also mapped to 3.
        // For example -1 → 3, 2 → 3, 5 → 5.
        int currentLevel = Services.SaveLoad.CurrentProfile.CurrentLevel != -1 ?
            Services.SaveLoad.CurrentProfile.CurrentLevel : 
            3; // start from 3rd lvl (started level)

        currentLevel = currentLevel == 1 || currentLevel == 2 ? 3 : currentLevel;

        GameObject fadeObject = Instantiate(_fadeObjectPrefab) as GameObject;
        fadeObject.renderer.material.color = new Vector4(0f, 0f, 0f, 0f);
        // The fade quad starts fully transparent black; the tween runs a value from 0 to 1 over
        // one second and reports it through the HandleCameraFade update callback.
        iTween.ValueTo(fadeObject, iTween.Hash("time", 1.0f, "from", 0f, "to", 1f, "onupdate", "HandleCameraFade"));

        // Waits frame by frame until no iTween runs on the fade object, so loading starts only
        // after the fade.
        while(iTween.Count(fadeObject) > 0) {
            yield return null;
        }

        // A level index at or past the build's scene count loads nothing.
        if(Application.levelCount > currentLevel)
            Application.LoadLevel(currentLevel);
    }

    /**
     * Creates profiles window.
     */
    private void CreateProfilesWindow() {
        // The window is parented to the menu at a fixed position, and it takes the prefab's name
        // so it has no "(Clone)" suffix.
        _profilesWindow = Instantiate(_profilesWindowPrefab) as GameObject;
        _profilesWindow.name = _profilesWindowPrefab.name;
        _profilesWindow.transform.parent = this.transform;
        _profilesWindow.transform.position = new Vector3(-12f, -90f, 0f);

        ProfilesWindow profWin = _profilesWindow.GetComponent<ProfilesWindow>();
        profWin.PlayerName = _playerLabel;

        // With no profiles yet, the new-profile step opens at once, as if the menu had sent it.
        if(profWin.empty)
            profWin.OnNew(this.gameObject, EventArgs.Empty);
    }

    /// <summary>
    /// Spawns the single-name popup at the origin under the menu and hands it the player label,
    /// which the popup overwrites when a profile is added.
    /// </summary>
    private void CreateOnlyNameInput() {
        GameObject autoPopupWindow = Instantiate(_profilesAuto) as GameObject;
        autoPopupWindow.name = _profilesAuto.name;
        autoPopupWindow.transform.parent = this.transform;
        autoPopupWindow.transform.position = Vector3.zero;
        ProfWinAutoPopup autoPopup = autoPopupWindow.GetComponent<ProfWinAutoPopup>();
        autoPopup.PlayerLabel = _playerLabel;
    }
}
