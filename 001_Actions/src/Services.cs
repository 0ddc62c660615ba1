/*
 * A persistent root object that hands out the game's shared components through static properties.
 * On first use it finds itself by the "Services" tag, or instantiates its prefab from Resources.
 * It also turns a quit request into an exit-confirmation window, draws an animated loading label,
 * and watches for fullscreen changes. Those changes are saved into the current profile and reset
 * the resolution. The localizer is not a child component: it comes from ServiceFactory, which
 * creates one instance on first use and keeps it.
 */
using System;
using UnityEngine;

[AddComponentMenu("Services/Services")]
public class Services : MonoBehaviour
{
	[SerializeField]
	private Cursor _childCursor;
	
	[SerializeField]
	private SaveLoad _childSaveLoad;
	
	[SerializeField]
	private HUDInstance _childHUD;
	
	[SerializeField]
	private LevelLoader _childLevelLoader;
	
	[SerializeField]
	private AudioPlayer _childAudioPlayer;

	[SerializeField]
	private Camera _childCamera;	
	[SerializeField]
	private Camera _childGUICamera;	
	[SerializeField]
	private Camera _childHUDCamera;
	
	[SerializeField]
	private GameObject _exitWinPrefab;
	
	internal static Localizator _localizator;
	
	[SerializeField]
	private string _version = "v1.0";
	
	private GUIStyle _styleVersion = new GUIStyle 
	{
		alignment = TextAnchor.MiddleRight,
		stretchWidth = true,
		normal = new GUIStyleState {textColor = Color.white}
	};
	
	private GUIStyle _styleLoading = new GUIStyle 
	{
		alignment = TextAnchor.MiddleLeft,
		stretchWidth = true,
		normal = new GUIStyleState {textColor = Color.white}
	};
	
	private string _pointsLoading = string.Empty;
	private static bool _appQuitActive = false;
	public static bool ShowLoading = false;
	
	private static Services _instance = null;
	private PlayMakerFSM _fsm;
	private float _timerCounting = 0.0f;
	
	private bool _flag_fullScreenON = false;
	
	#region Child monobehaviours
	
	public Cursor ChildCursor
	{
		get { return _childCursor; }
	}
	
	public LevelLoader ChildLevelLoader
	{
		get { return _childLevelLoader; }
	}
	
	public AudioPlayer ChildAudioPlayer
	{
		get { return _childAudioPlayer; }
	}
	
	public Camera ChildCursorCamera
	{
		get { return _childCamera; }
	}
	
	public Camera ChildGUICamera
	{
		get { return _childGUICamera; }
	}

	public Camera ChildHUDCamera
	{
		get { return _childHUDCamera; }
	}
	
	public SaveLoad ChildSaveLoad
	{
		get { return _childSaveLoad; }
	}
	
	public HUDInstance ChildHUD
	{
		get { return _childHUD; }
	}
	#endregion
	
	
	#region Root mono
	
	private static Services Instance
	{
		get
		{
			if(_instance == null)
			{
				try
				{
                    // If no object carries the tag, GetComponent on the null result throws, and
                    // the catch loads the prefab instead.
                    _instance = GameObject.FindGameObjectWithTag("Services").GetComponent<Services>();
				}
				catch(Exception)
				{
					CreateInstance();
				}
			}
			
			return _instance;
		}
	}
	
	public static void CreateInstance()
	{
		if(_instance == null)
		{
			GameObject prefab = Resources.Load("Prefabs/__Services") as GameObject;
			_instance = (Instantiate(prefab) as GameObject).GetComponent<Services>();
			// Renamed to the prefab's name so the clone does not keep Unity's "(Clone)" suffix.
			_instance.name = prefab.name;
		}	
	}
	
	public static void DestroyInstance()
	{
		// Unity destroys the object at the end of the frame, so a lookup later in the same frame
		// can still find it by tag.
		Destroy(_instance.gameObject);
		_instance = null;
	}
	
	public static Cursor Cursor
	{
		get { return Instance.ChildCursor; }
	}
	
	public static LevelLoader LevelLoader
	{
		get { return Instance.ChildLevelLoader; }
	}
	
	public static Camera CursorCamera
	{
		get { return Instance.ChildCursorCamera; }
	}
	
	public static Camera GUICamera
	{
		get { return Instance.ChildGUICamera; }
	}
	
	public static Camera HUDCamera
	{
		get { return Instance.ChildHUDCamera; }
	}

	public static SaveLoad SaveLoad
	{
		get { return Instance.ChildSaveLoad; }
	}
	
	public static Localizator Localizator
	{
		get { return ServiceFactory.Localizator; }
	}
	
	public static UIManager GUI
	{
		get { return UIManager.instance; }
	}
	
	public static HUDInstance HUD
	{
		get { return Instance.ChildHUD; }
	}
	
	public static AudioPlayer AudioPlayer
	{
		get { return Instance.ChildAudioPlayer; }
	}
	
	public static string BuildVersion
	{
		get { return Instance._version; }
	}
	
	public static bool AppQuitActivate
	{
		get { return _appQuitActive; }
		set { _appQuitActive = value; }
	}
	
	private void Awake()
	{
		// The object survives scene loads. The integer-keyed localizer reads Language.xml from the
		// Resources folder under the data path.
		DontDestroyOnLoad(gameObject);
		_fsm = GetComponent<PlayMakerFSM>();
		Core.Localizator.LocalizatorManager.Instance.Initialize(Application.dataPath + "/Resources/Language.xml");
	}
	
	private void OnApplicationQuit()
	{
		// AppQuitActivate starts false. After each scene load it is true in every scene except
		// index 3. While it is set, quitting is cancelled and at most one exit window exists at a
		// time.
		if (!AppQuitActivate) return;
		Application.CancelQuit();
		UnityEngine.Object exitWindow = FindObjectOfType(typeof(ExitWindow));
		
		if (exitWindow == null)
		{
			_fsm.Fsm.Event("Global_ESCopen");
			Instantiate(_exitWinPrefab);
		}
	}
	
	private void OnGUI()
	{
		if (ShowLoading)
			UnityEngine.GUI.Label(new Rect(10, Screen.height-30, 0, 30), "Загрузка" + _pointsLoading, _styleLoading);
	}
	
	private void OnLevelWasLoaded()
	{
		ShowLoading = false;
		AppQuitActivate = (Application.loadedLevel != 3);
	}
	
	private void Update()
	{
		if(ShowLoading)
		{
			_timerCounting += Time.deltaTime;
			// A dot is added about every 0.2 s. The sixth dot clears the string in the same step,
			// so the label cycles from no dots up to five.
			if(_timerCounting > 0.2f)
			{
				_timerCounting = 0;
				_pointsLoading += ".";
				if(_pointsLoading.Length > 5)
				{
					_pointsLoading = string.Empty;
				}
			}
		}
		
		// _flag_fullScreenON starts false, so a game that launches fullscreen takes this branch on
		// its first frame. The save goes through SaveLoad, which in default mode only updates
		// IntermediateConfig. Every FSM is told through _Global_OnScreenChange.
		if(_flag_fullScreenON != Screen.fullScreen)
		{
			_flag_fullScreenON = !_flag_fullScreenON;
			SaveLoad.CurrentProfile.IsFullScreen = _flag_fullScreenON;
			Debug.Log("SERVICES");
			SaveLoad.SaveCurrentProfile(false);
			SetFullScreenRes(_flag_fullScreenON);
			_fsm.Fsm.BroadcastEvent("_Global_OnScreenChange", true);
		}
	}
	
	private void SetFullScreenRes(bool val)
	{
		if (val)
		{
			var resolutions = Screen.resolutions;
			// Fullscreen takes the last entry of Screen.resolutions, while windowed mode is fixed
			// at 1024 by 768.
			int width = resolutions[resolutions.Length - 1].width;
			int height = resolutions[resolutions.Length - 1].height;
			Screen.SetResolution(width, height, val);
		}
		else
		{
			Screen.SetResolution(1024, 768, false);
		}
	}
	
	#endregion
}

internal static class ServiceFactory
{
	/// <summary>
	/// Created when ServiceFactory is first used and kept for the rest of the run, independent of
	/// the Services instance.
	/// </summary>
	private static Localizator _localizator = new Localizator();
	
	public static Localizator Localizator
	{
		get { return _localizator; }
	}
}
