/*
 * Holds one player profile's saved progress and settings. These cover the current level and page,
 * the play and hint timers, the inventory lock, tool names, item and location-state lists, game
 * mode, hint mode, four volume levels, display and cursor options, per-level data and a free-form
 * map. The fields start at the defaults shown, so a profile built from just a name is usable at
 * once. Collection properties return the live objects, so callers change the saved state by
 * mutating them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[Serializable]
public class ProfileSaveData
{
    private int            _currentPage             = 0;
    private float          _gameTime;  // игровое время
    private float          _hintTime;  //время для подсказки

    private bool           _sysCursor;
    
    private string			_name						= string.Empty;
    private Hashtable		_levels						= new Hashtable();
    
    /// <summary>
    /// A fresh profile starts on level 1 with the inventory locked.
    /// </summary>
    private int				_currentLevel				= 1;
    private bool			_inventoryIsLocked			= true;

    private List<string>    _toolNames                  = new List<string>();
    private List<int>       _playerItemList             = new List<int>();
    /// <summary>
    /// 33 is only the initial capacity; the list still starts with zero elements.
    /// </summary>
    private List<int>       _playerLocStateList         = new List<int>(33);
    
    /// <summary>
    /// A new profile starts as GameMode.NotSigned with full hints on.
    /// </summary>
    private GameMode		_gameMode			        = GameMode.NotSigned;
    private bool			_isFullHint			        = true;

    /// <summary>
    /// The volumes default to 0.75, except music at 0.5.
    /// </summary>
    private float           _soundVolume                = 0.75f;
    private float           _musicVolume                = 0.5f;
    private float           _ambientVolume              = 0.75f;
    private float           _systemVolume               = 0.75f;
    
    private bool			_fullScreen                 = true;
    
    private Hashtable		_dataMap					= new Hashtable();
    
    public ProfileSaveData(string name)
    {
        _name	= name;
    }
    
    public string	Name
    {
        get { return _name; }
    }
    
    public Hashtable	Levels
    {
        get { return _levels; }
    }
    
    public bool InventoryIsLocked
    {
        get { return _inventoryIsLocked; }
        set { _inventoryIsLocked = value; }
    }
    
    public int	CurrentLevel
    {
        get { return _currentLevel; }
        set { _currentLevel = value; }
    }

    public int CurrentPage
    {
        get { return _currentPage; }
        set { _currentPage = value; }
    }
    public float GameTime
    {
        get { return _gameTime; }
        set { _gameTime = value; }
    }

    public List<string> ToolNames
    {
        get { return _toolNames; }
        // The list setters swap the stored reference, so lists that callers obtained earlier no
        // longer affect the profile.
        set { _toolNames = value; }
    }

    public List<int> PlayerItemList
    {
        get { return _playerItemList; }
        set { _playerItemList = value; }
    }

    public List<int> PlayerLocStateList
    {
        get { return _playerLocStateList; }
        set { _playerLocStateList = value; }
    }

    public GameMode GameMode
    {
        get{ return _gameMode; }
        set { _gameMode = value; }
    }

    public bool IsFullHint
    {
        get { return _isFullHint; }
        set { _isFullHint = value; }
    }

    public float SoundVolume
    {
        get { return _soundVolume; }
        set { _soundVolume = value; }
    }

    public float MusicVolume
    {
        get { return _musicVolume; }
        set { _musicVolume = value; }
    }

    public float AmbientVolume
    {
        get { return _ambientVolume; }
        set { _ambientVolume = value; }
    }

    public float SystemVolume
    {
        get { return _systemVolume; }
        set { _systemVolume = value; }
    }

    public float HintTime
    {
        get { return _hintTime; }
        set { _hintTime = value; }
    }

    public bool IsFullScreen
    {
        get { return _fullScreen; }
        set { _fullScreen = value; }
    }

    public bool IsSystemCursor
    {
        get { return _sysCursor; }
        set { _sysCursor = value; }
    }

    /// <summary>
    /// Returns the existing record for name, or on the first request creates an empty LevelSaveData
    /// and stores it. Callers therefore never get null, and repeated calls share one object; a null
    /// name makes the Hashtable throw ArgumentNullException.
    /// </summary>
    public LevelSaveData GetLevelData(string name)
    {
        LevelSaveData lsd			= null;
        
        if(!_levels.ContainsKey(name))
        {
            lsd						= new LevelSaveData(name);
            _levels.Add				(name, lsd);
        }
        else
        {
            lsd						= (LevelSaveData) _levels[name];
        }
        
        return lsd;
    }
    
    /// <summary>
    /// A general-purpose table the profile carries alongside its typed fields.
    /// </summary>
    public Hashtable Hash
    {
        get { return _dataMap; }
    }
}
