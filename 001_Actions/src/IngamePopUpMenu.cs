/*
 * In-game options menu. Start copies the profile's sound and music volumes to the sliders and the
 * audio player, and reapplies full screen if it is saved. The volume setters write each change to
 * the audio player, the profile and the slider. The fullscreen switch waits for the end of the
 * frame before it saves the choice and sets the resolution. GoToMenu saves the profile and config,
 * fades a black overlay in over one second, then loads scene 0.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class IngamePopUpMenu : MonoBehaviour
{
	private ProfileSaveData _config;

	[SerializeField] private UISlider _soundLevelSlider;
	[SerializeField] private UISlider _musicLevelSlider;
	
	[SerializeField]
	private GameObject _exitWindowPrefab;

    [SerializeField]
    private GameObject _fadePrefab;
    GameObject _fadeObject;

	GameObject _exitWindow;

	public UISlider SoundSlider
	{
		get{ return _soundLevelSlider;}
	}
	
	public UISlider MusicSlider
	{
		get{ return _musicLevelSlider;}
	}

	// ============
	void Start()
	{
		_config = Services.SaveLoad.CurrentProfile;
		
		_soundLevelSlider.Value = _config.SoundVolume;
		_musicLevelSlider.Value = _config.MusicVolume;

		Services.AudioPlayer.SoundVolume = _config.SoundVolume;
		Services.AudioPlayer.MusicVolume = _config.MusicVolume;

		if(_config.IsFullScreen)
		{
			// The last entry of Screen.resolutions is used as the full-screen size; an empty array
			// would make the index -1 and throw.
			Resolution[] res = Screen.resolutions;
			int maxWidth  = res[res.Length-1].width;
			int maxHeight = res[res.Length-1].height;
			Screen.SetResolution(maxWidth, maxHeight, true);
		}
		
	}
	
	public void OnPanelEnter()
	{
		// Any held tool is released with zero delay when the panel opens.
		if (Services.HUD.TabInventory.TakenTool != null)
			StartCoroutine(Services.HUD.TabInventory.TakenTool.Release(.0f, false));
		
	}
	
	public void SetFullScreen(bool val)
	{
		StartCoroutine(SetFullscreen(val));
	}

    public void SetCursorState(string type)
	{
		// Cursor type strings other than these two are ignored.
		switch(type)
		{
		case "software":
			Services.Cursor.State = CursorState.Software;
			break;
		case "hardware":
			Services.Cursor.State = CursorState.Hardware;
			break;
		default:
			break;
		}
	}
	
	IEnumerator SetFullscreen(bool fullscreen)
	{ 
		yield return new WaitForEndOfFrame();
		
		Services.SaveLoad.CurrentProfile.IsFullScreen = fullscreen;
		
		if(fullscreen)
		{
			Resolution[] res = Screen.resolutions;
			int maxWidth  = res[res.Length-1].width;
			int maxHeight = res[res.Length-1].height;
			Screen.SetResolution(maxWidth, maxHeight, true);

		}
		else
		{
			// Windowed mode always uses a fixed 1024x768, whatever the saved or native size.
			Screen.SetResolution(1024, 768, false);
		}
	}

    public void CreateExitWindow()
    {
		// Instantiate appends "(Clone)" to the name, so the name is reset to the prefab's; the
		// window is then unparented and placed at the origin.
		_exitWindow = (GameObject) Instantiate(_exitWindowPrefab);
	    _exitWindow.name = _exitWindowPrefab.name;
		_exitWindow.transform.parent = null;
		_exitWindow.transform.position = Vector3.zero;
    }
	
	public void SetSoundVolume(float val)
	{ 
		Services.AudioPlayer.SoundVolume = Services.SaveLoad.CurrentProfile.SoundVolume = val; 
		_soundLevelSlider.Value = val;
	}
	
	public void SetMusicVolume(float val)
	{ 
		Services.AudioPlayer.MusicVolume = Services.SaveLoad.CurrentProfile.MusicVolume = val; 
		_musicLevelSlider.Value = val;
	}
	
    public void GoToMenu()
	{
		StartCoroutine(GoToMenu_CancelQD());
	}
	
	IEnumerator GoToMenu_CancelQD()
	{ 
		yield return new WaitForEndOfFrame();
        SaveLoad saveLoad = Services.SaveLoad;
        // The current scene index is stored as the profile's level before the profile and config
        // are written.
        saveLoad.CurrentProfile.CurrentLevel = Application.loadedLevel;
        saveLoad.SaveCurrentProfile(false);
        saveLoad.SaveConfig();

        _fadeObject = (GameObject)Instantiate(_fadePrefab);
        _fadeObject.renderer.material.color = new Vector4(0.0f, 0.0f, 0.0f, 0.0f);
        StartCoroutine(Fade());
	}

    IEnumerator Fade()
    {
        _fadeObject.renderer.Hide();
        // The GUI camera goes off before the overlay appears, and scene 0 loads only after
        // Appear's coroutine completes.
        Services.GUICamera.enabled = false;
        yield return StartCoroutine(_fadeObject.renderer.Appear(1.0f));
        Application.LoadLevel(0);
    }
}
