/*
 * Persists a shared config and per-player profiles in a save folder under the user's home or
 * application-data directory. The config names the current profile. An empty name means default
 * mode: no profile file is written, and settings are held in the static IntermediateConfig
 * instead. Saving a config that names a profile loads that profile, carries the default-mode
 * settings into it once, and applies its audio, cursor and screen values. Scene objects store and
 * restore their PlayMaker FSM state and variables through the current profile, keyed by scene
 * index and object name.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using HutongGames.PlayMaker;

public static class IntermediateConfig
{
	/// <summary>
	/// Settings kept in memory while no profile is selected; SaveLoad copies them to and from the
	/// current profile.
	/// </summary>
	public static	bool		CursorSystem		= false;
	public static	float		SoundVolume			= 0.75f; // default 0.75f
	public static	float		MusicVolume 		= 0.5f; // default 0.5f
	public static	float		AmbientVolume		= 0.75f; // default 0.75f
 	public static	float		SystemVolume		= 0.75f; // default 0.75f
	public static	bool		FullScreen			= true;
}

[AddComponentMenu("Services/SaveLoad")]
public class SaveLoad : MonoBehaviour
{
    public const string SAVE_FOLDER	        				= "/TorlaNix/SacredAlmanac";
	public const string SAVEFILE_EXTENSION      			= ".save";
	public const string CONFIG_NAME							= "game.conf";
    private static string _savePath                         = string.Empty;
	
	public event Handler	onSaving;
	
    private ConfigSaveData 	_config							= new ConfigSaveData();
    private ProfileSaveData _currentProfile;
    private string			_lastLoadedLevel	            = string.Empty;

    private bool            _flag_defaultMode	        	= true;            // для определения outStart or game
    private bool            _flag_fullScreenON              = false;
    // таймер
    private float _timeDoUpdate = 20f;  // интервал обновления времени игры
    private float           _timeDelta						= 0f; // time.deltatime (не паузит)
	
    public ConfigSaveData				Config
	{
		get { return _config; }
	}
    
    public ProfileSaveData				CurrentProfile
	{
		get { return _currentProfile; }
	}

    public bool Flag_defaultMode
    {
        get { return _flag_defaultMode; }
    }
    
    #region ===== PROTECTED SECTION =====
    
    #region ----- Unity callbacks -----
    
    private void Awake()
    {
        _lastLoadedLevel											= Application.loadedLevel.ToString();            // трекинг
        // Order matters here: the folder must exist before the config is read, and the config
        // decides which profile is loaded.
        _savePath													= GetSystemSavePath() + SAVE_FOLDER;
        if (!Directory.Exists(_savePath))
        {
            Directory.CreateDirectory(_savePath);
        }
        LoadConfig();                                           // общий конфиг
        // Passing true keeps the inventory contents when the profile loads at startup.
        LoadCurrentProfile(true);                               // конкретный чувак
    }
    
    void OnLevelWasLoaded(int level)
    {
        _lastLoadedLevel                                        = level.ToString();
    }

    // Update is called once per frame
    void Update()
    {
            // Example: after 20.013 s of frames, GameTime gains 20 and the counter restarts at 0,
            // so the 0.013 s overshoot is dropped. GameTime therefore trails real play by up to
            // one interval.
            _timeDelta += Time.deltaTime;
            if (_timeDelta >= _timeDoUpdate)
            {
                // профиль обновляется (или интервалы в config)

                _timeDelta = 0f;            
                if (_currentProfile != null)
                {
                    _currentProfile.GameTime += _timeDoUpdate;
                }
            }
    }
    #endregion
    
    #region ----- Utils -----

    /// <summary>
    /// Сериализует конфиг по имеющемуся пути
    /// </summary>
    public void SaveConfig()
    {
        Debug.Log("--- SAVE CONFIG!!!");

        BinarySerializer.Serialize(_config,
                                   _savePath + "/" + CONFIG_NAME);

        // меняем профиля
        if (!string.IsNullOrEmpty(_config.CurrentProfileName))
        {
            // The mode is read before reloading because LoadCurrentProfile recomputes it from the
            // new name.
            bool wasDefaultMode = _flag_defaultMode;

            LoadCurrentProfile();

            if (wasDefaultMode)
            {
                UpdateToIntermediateConfig();
                // Settings chosen in default mode are copied into the newly selected profile. The
                // save goes to disk because the mode flag is now false.
                SaveCurrentProfile();
            }
            UpdateGameValues();
        }
    }

    /// <summary>
    /// (Re)читает конфиг по имеющемуся пути
    /// </summary>
    public void LoadConfig()
    {
		ConfigSaveData conf = (ConfigSaveData) BinarySerializer.Deserialize(_savePath + "/" + CONFIG_NAME);
		if(conf != null)
		{
			// A null or different version string deletes the whole save folder, profiles included,
			// and writes a fresh config stamped with the current build version. Example: a stored
			// "v0.9" with BuildVersion "v1.0" removes all saves.
			if(conf.Version == null)
			{
				NewConfigBuild(true);
			}
			else if(conf.Version != Services.BuildVersion)
			{
				NewConfigBuild(true);
			}
			else
			{
				_config		= conf;
			}
		}
		else
		{
			// If no config can be read, the folder is kept and defaults are written.
			NewConfigBuild();
		}
    }

    private void NewConfigBuild(bool removeFolder = false)
    {
        Debug.Log("build new config... " + (removeFolder ? "(delete the folder)" : "(keep folder)"));

        if (removeFolder)
        {
            RemoveSaveFolder();
            Directory.CreateDirectory(_savePath);
        }
        _config.Version = Services.BuildVersion;
        SaveConfig();
    }

    /// <summary>
    /// сериализация текущего профиля
    /// </summary>
    public void SaveCurrentProfile(bool unsubscribe = false)
    {
        // Default mode writes nothing to disk; it only copies the profile's settings into
        // IntermediateConfig.
        if (_flag_defaultMode) // if Start.scene
        {
            UpdateIntermediateConfig();// сохраняем предварительно, если это inGame, то после lodCurrProf. не трогаем
            return;
        }

        // Listeners hear onSaving before the file is written, with MyEvent.Int(214) when
        // unsubscribe is set and EventArgs.Empty otherwise. This fires even when no profile is
        // loaded.
        onSaving.Fire(null, unsubscribe ? new MyEvent.Int(214) : EventArgs.Empty);
        if(_currentProfile == null)	{ return; }
			
		Debug.Log("--Save current profile from:"+ Application.loadedLevelName);
        // The file name is the profile name plus .save, inside the save folder.
        BinarySerializer.Serialize(_currentProfile, _savePath + "/" + _currentProfile.Name + SAVEFILE_EXTENSION);
        
    }

    private ProfileSaveData LoadProfile(string profileName)
    {
        _timeDelta = 0;     // таймер для сохранения данных
		
        ProfileSaveData psd = BinarySerializer.Deserialize(_savePath + "/" + profileName + SAVEFILE_EXTENSION) as ProfileSaveData;
        // A finished game is not resumed: a fresh profile with the same name replaces it.
        if(psd != null && Convert.ToBoolean(psd.Hash["isGameOver"]))
		{
			return new ProfileSaveData(profileName);
		}
		
		// IsDataCorrupted is reset only when a non-empty file is actually read, and is then set on
		// a failed read. The fresh profile is marked with isDataCorrupt = true.
		if(psd == null && BinarySerializer.IsDataCorrupted)
		{
			psd = new ProfileSaveData(profileName);
			psd.Hash["isDataCorrupt"] = true;
		}
        // A missing or empty file gives a new profile with that name.
        return psd ?? new ProfileSaveData(profileName);
    }

    /// <summary>
    /// Читает конфиг по имеющемуся пути
    /// </summary>
    public void LoadCurrentProfile(bool notClearInv = false)
    {
        _timeDelta = 0f;
		
        _currentProfile = null;
        // Default mode is decided here from the config, and the rest of the class branches on it.
        _flag_defaultMode = string.IsNullOrEmpty(_config.CurrentProfileName); // если запись пуста, то дефолтный режим
        if (!_flag_defaultMode)
        {
            _currentProfile = LoadProfile(_config.CurrentProfileName);
            // The inventory tab is told of the profile change, with the argument true unless
            // notClearInv is set.
            Services.HUD.TabInventory.OnChangePerson(!notClearInv);
            return;
        }

        // In default mode, the profile named by localized string 230 is loaded, and its settings
        // are then overwritten from IntermediateConfig.
        _currentProfile = LoadProfile(Services.Localizator.GetString(230));
        UpdateToIntermediateConfig();
    }

    //функция - процесс подверждения выбора
    public bool CurrentProfileExists()
    {
		string path = (_savePath + "/" + _config.CurrentProfileName + SAVEFILE_EXTENSION);
        // Matches BinarySerializer.Deserialize, where an empty file counts as absent.
        return File.Exists(path) && new FileInfo(path).Length > 0;
    }

    public GameMode	CurrentProfileGameMode()
    {
        return _currentProfile.GameMode;
    }

    // Local level values

    /// <summary>
    /// Сериализует объект в текущий профайл
    /// </summary>
    public void StoreObjectFSMData(GameObject go, Hashtable activeStateNames)
    {
        // Data is filed under the scene index captured by OnLevelWasLoaded, while restoring reads
        // Application.loadedLevel directly.
        LevelSaveData lsd = _currentProfile.GetLevelData(_lastLoadedLevel);
        lsd.SetObjectData(new ObjectSaveData(go, activeStateNames));
    }

    /// <summary>
    /// Восстанавливает объект(FSM) из текущего профайла
    /// </summary>
    /// <param name='go'>
    /// Объект, FSM которого нам нужно восстановить.
    /// </param>
    /// <returns>false- fsm start state not to change
    /// </returns>
    public bool RestoreObjectFSMData(GameObject go)
    {
		string level						= Application.loadedLevel.ToString();        
		LevelSaveData lsd					= _currentProfile.GetLevelData(level);
		ObjectSaveData osd					= lsd.GetObjectData(go.name);

		if(osd == null)
		{
            // если что-то пошло не по плану...?!           
			return false;
		}
        // Each matching FSM overwrites this flag, so the result reflects only the last FSM that
        // has a saved active state. Example: if the first FSM already starts in its saved state
        // (true) and the second does not (false), the method returns false.
        bool flag_restart = false;                                  // FSM state not to change
        // берем в работу имеющиеся FSMs на объекте go
        PlayMakerFSM[] fsms = go.GetComponents<PlayMakerFSM>();
		foreach(PlayMakerFSM fsm in fsms)
		{
			if(osd.FSMs.ContainsKey(fsm.FsmName))
			{
				FSMSaveData fsd		= (FSMSaveData) osd.FSMs[fsm.FsmName];
				
				if(string.IsNullOrEmpty(fsd.ActiveStateName))
				{
					// An FSM with no saved active state is skipped entirely, its variables
					// included.
					continue;
				}
                // присвоить состояние
				try
				{
                    flag_restart = (fsm.Fsm.StartState == fsd.ActiveStateName);
					// Setting StartState changes where the FSM begins. An exception here is
					// logged, and restoring the variables still goes ahead.
					fsm.Fsm.StartState = fsd.ActiveStateName;
				}
				catch (Exception e)
				{
					Debug.Log("exception:" + e.Message);
				}
                // присвоить значения переменным bool
				foreach(FsmBool boolVariable in fsm.FsmVariables.BoolVariables)
				{
					// Only variables present in both the FSM and the saved data are set; all
					// others keep their current values.
					if(fsd.BoolVariables.ContainsKey(boolVariable.Name))
					{
                        boolVariable.Value = (bool)fsd.BoolVariables[boolVariable.Name];
					}
				}
                // присвоить значения переменным int
                foreach (FsmInt intVariable in fsm.FsmVariables.IntVariables)
                {
                    // если этот ключ в текущем записанном hashTable
                    if (fsd.IntVariables.ContainsKey(intVariable.Name))
                    {
                        intVariable.Value = (int)fsd.IntVariables[intVariable.Name];
                    }

                }
                // присвоить значения переменным string
                foreach (FsmString stringVariable in fsm.FsmVariables.StringVariables)
                {
                    if (fsd.StringVariables.ContainsKey(stringVariable.Name))
                    {
                        stringVariable.Value = (string)fsd.StringVariables[stringVariable.Name];
                    }
                }
                foreach (FsmFloat floatVariable in fsm.FsmVariables.FloatVariables)
                {
                    if (fsd.FloatVariables.ContainsKey(floatVariable.Name))
                    {
                        floatVariable.Value = (float)fsd.FloatVariables[floatVariable.Name];
                    }
                }
                foreach (FsmVector3 vector3Variable in fsm.FsmVariables.Vector3Variables)
                {
                    if (fsd.Vector3Variables.ContainsKey(vector3Variable.Name))
                    {
                        // Vectors and colours are stored as Vector3SL and ColorSL and unwrapped
                        // through their Value.
                        vector3Variable.Value = ((Vector3SL)fsd.Vector3Variables[vector3Variable.Name]).Value;
                    }
                }
                foreach (FsmColor colorVariable in fsm.FsmVariables.ColorVariables)
                {
                    if (fsd.ColorVariables.ContainsKey(colorVariable.Name))
                    {
                        colorVariable.Value = ((ColorSL)fsd.ColorVariables[colorVariable.Name]).Value;
                    }
                }
			}
        }
        return (flag_restart);      
    }

    /// <summary>
    /// Сериализует объект в текущий профайл
    /// </summary>
    /// <param name='key'>
    /// Уникальный (!) идентификатор сериализуемого объекта.
    /// </param>
    /// <param name='data'>
    /// Значение сериализуемого объекта.
    /// </param>
    public void AddObjectData(string key, Hashtable data)
    {
        // Replaces any earlier entry under the same key.
        _currentProfile.Hash[key] = data;
    }

    #endregion

    #region ----- Some static staff -----
	
	public static				string GetSavePath()				{ return GetSystemSavePath() + SAVE_FOLDER; }
	public static				void RemoveSaveFolder()
	{
		string path = GetSystemSavePath() + SAVE_FOLDER;
		
		if(Directory.Exists(path))
		{
			// The recursive delete removes every profile file as well as the config.
			Directory.Delete(path, true);
		}
	}
	
	private static				string GetSystemSavePath()
	{
		// Unix and macOS use HOME, and other platforms use the application-data folder; the base
		// folder is created if absent.
		string path		= Environment.OSVersion.Platform == PlatformID.Unix || Environment.OSVersion.Platform == PlatformID.MacOSX
								? Environment.GetEnvironmentVariable("HOME")
								: Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
		if(!Directory.Exists(path))	{ Directory.CreateDirectory(path); }
		return path;
    }
    #endregion
	
    //////////// some helper methods
    private void UpdateIntermediateConfig() // если ничего нет, то берем имеющиеся настройки в системе
    {
        // Copies from the profile into IntermediateConfig; UpdateToIntermediateConfig below copies
        // the other way.
        IntermediateConfig.SoundVolume = _currentProfile.SoundVolume;
        IntermediateConfig.AmbientVolume = _currentProfile.AmbientVolume;
        IntermediateConfig.MusicVolume = _currentProfile.MusicVolume;
        IntermediateConfig.SystemVolume = _currentProfile.SystemVolume;
        IntermediateConfig.FullScreen = _currentProfile.IsFullScreen;
        IntermediateConfig.CursorSystem = _currentProfile.IsSystemCursor;
    }

    private void UpdateToIntermediateConfig() // если ничего нет, то берем имеющиеся настройки в системе
    {
        _currentProfile.SoundVolume = IntermediateConfig.SoundVolume;
        _currentProfile.MusicVolume = IntermediateConfig.MusicVolume;
        _currentProfile.AmbientVolume = IntermediateConfig.AmbientVolume;
        _currentProfile.SystemVolume = IntermediateConfig.SystemVolume;
        _currentProfile.IsFullScreen = IntermediateConfig.FullScreen;
        _currentProfile.IsSystemCursor = IntermediateConfig.CursorSystem;
    }

    private void UpdateGameValues()
    {
        Services.AudioPlayer.SoundVolume = _currentProfile.SoundVolume;
        Services.AudioPlayer.AmbientVolume = _currentProfile.AmbientVolume;
        Services.AudioPlayer.SystemVolume = _currentProfile.SystemVolume;
        Services.AudioPlayer.MusicVolume = _currentProfile.MusicVolume;
        // A system cursor maps to the Hardware state, anything else to Software.
        Services.Cursor.State = _currentProfile.IsSystemCursor ? CursorState.Hardware : CursorState.Software;
        Screen.fullScreen = _currentProfile.IsFullScreen; 
    }
    #endregion
}
