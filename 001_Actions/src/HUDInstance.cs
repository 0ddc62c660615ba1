/*
 * Drives the in-game HUD: it turns the HUD camera on or off as scenes load, switches the panel
 * into and out of MG mode, and spawns localized message boxes. GoToMenu saves the current scene
 * into the profile, fades the screen, then loads scene 2. Each message box is a new prefab
 * instance, and its reference replaces the previous one in _messageBox. The methods that start
 * coroutines wait for the end of the frame before saving or instantiating anything.
 */
using System.Collections;
using UnityEngine;


public class HUDInstance : MonoBehaviour, IHUD, IService
{
	private const int STRING_LENGTH = 75;
	
	public event Handler onSlidingAway;
	public event Handler onSlidedAway;
	public event Handler onSlidingBack;
	public event Handler onSlidedBack;
	public event Handler onActivated;
	public event Handler onDeactivated;
	
	[SerializeField]
	protected TabList _tabList;
	[SerializeField]
	protected TabInventory _tabInventory;
	[SerializeField]
	protected Toggle _tabToggle;
	[SerializeField]
	protected Toggle _menuToggle;
	[SerializeField]
	protected Book _book;
	[SerializeField]
	protected GameObject _messageBoxPrefab;
	[SerializeField]
	protected IngamePopUpMenu _ingamePopUpMenu;
	[SerializeField]
	protected HUDPanel _panel;
	[SerializeField]
	protected InfoPanel _infoPanel;

	[SerializeField]
	protected GameObject skipButton;
	[SerializeField]
	protected GameObject hintButton;

	protected Camera _hudCamera;
	protected float _slideSpeed = 400f;

	protected Vector3 _defaultPosition = new Vector3(0f, -299f, 0f);
	protected Vector3 _awayPosition    = new Vector3(0f, -600f, 0f);

	private GameObject _messageBox;
	[SerializeField]
	private GameObject _fadePrefab;
	private GameObject _fadeObject;

	private GameObject _hintBtn;
	private GameObject _hintMGBtn;

	protected int _currentLevel = 1;

	public int currentLevel
	{
		get	{ return _currentLevel; }
		set	{ _currentLevel = value; }
	}

	public Camera Camera
	{
		get {
			if(_hudCamera == null) {
				_hudCamera = Services.HUDCamera;
			}
			return _hudCamera;
		}
	}
	
	public TabList TabList
	{
		get	{ return _tabList; }
	}
	
	public TabInventory TabInventory
	{
		get	{ return _tabInventory; }
	}
	
	public Toggle TabsToggle
	{
		get	{ return _tabToggle; }
	}
	
	public Toggle MenuToggle
	{
		get	{ return _menuToggle; }
	}
	
	public Book Book
	{
		get	{ return _book; }
	}
	
	public IngamePopUpMenu IngamePopUpMenu
	{
		get	{ return _ingamePopUpMenu; }
	}

	public HUDPanel Panel
	{
		get { return _panel; }
	}

	#region MonoBehaviour

	private void Start()
	{
		// Start runs the same setup as Unity's per-scene OnLevelWasLoaded callback, so the first
		// scene gets it too.
		OnLevelWasLoaded(Application.loadedLevel);
	}

	private void OnLevelWasLoaded(int levelNo){
		Services.Cursor.Icon = CursorIcon.Arrow;
		// Scene indices 0 to 3 run with the HUD camera off, and every later index turns it on; the
		// cursor is reset to the arrow in both cases.
		if(levelNo < 4){ //enable HudCamera just in certain levels
			Services.HUDCamera.enabled = false;
		}
		else {
			Services.HUDCamera.enabled = true;
			return;
		}
	}
	//activates MG flag for tabs and disables skipbutton on T22
	public void ThisIsMgPanel(bool panelEnabled){
		// Both objects are looked up by their full hierarchy path under __Services, so moving or
		// renaming them makes these lookups return null.
		GameObject panelObject = GameObject.Find ("__Services/__HUD/panel");
		GameObject invLock = GameObject.Find ("__Services/__HUD/panel/tabInventory/Lock");
		// Expert mode leaves the skip and hint buttons as they are. Otherwise entering MG mode
		// hides skip and shows hint, and leaving it does the reverse.
		if (Services.SaveLoad.CurrentProfile.GameMode != GameMode.Expert){
			skipButton.SetActive(!panelEnabled);
			hintButton.SetActive(panelEnabled);
			hintButton.transform.GetChild(0).GetComponent<HintAnimate>().ActivateHint(panelEnabled);
		}
		// The panel and inventory-lock colliders are enabled only while MG mode is on.
		panelObject.collider.enabled = panelEnabled;
		invLock.collider.enabled = panelEnabled;
		_panel.setIsMg(panelEnabled);
		_panel.SetPanelLockMG(panelEnabled);
		_infoPanel.movePanel(panelEnabled);
	}

	public void GoToMenu(){
		StartCoroutine(GoToMenu_CancelQD());
	}

	private IEnumerator GoToMenu_CancelQD(){
		// The profile records the scene being left, not scene 2.
		yield return new WaitForEndOfFrame();
		SaveLoad sl = Services.SaveLoad;
		sl.CurrentProfile.CurrentLevel = Application.loadedLevel;
		sl.SaveCurrentProfile(false);
		_fadeObject = (GameObject)Instantiate(_fadePrefab);
		_fadeObject.renderer.material.color = new Vector4(0, 0, 0, 0);
		StartCoroutine(Fade());
	}

	/// <summary>
	/// Order: hide the fade renderer, switch the HUD camera off, wait for the renderer's Appear
	/// coroutine to finish, then load scene index 2.
	/// </summary>
	private IEnumerator Fade(){
		_fadeObject.renderer.Hide();
		Services.HUDCamera.enabled = false;
		yield return StartCoroutine(_fadeObject.renderer.Appear(1.0f));
		Application.LoadLevel(2);
	}

	#endregion

	public void ShowMessageBox(StringID id)
	{
		string text = Services.Localizator.GetString(id);
		
		// A key the localizer lacks comes back as an empty string, so an unknown id shows no box.
		if(text == string.Empty)
		{
			return;
		}
		
		_messageBox = (GameObject)Instantiate(_messageBoxPrefab);
		
		TextMesh tm = _messageBox.GetComponentInChildren<TextMesh>();
		tm.text = text;
	}

	public void ShowMessageBox(string unit, string line)
	{
		string text = Services.Localizator.GetString(unit, line);
		
		if(text == string.Empty)
		{
			return;
		}
		
		_messageBox = (GameObject)Instantiate(_messageBoxPrefab);
		
		TextMesh tm = _messageBox.GetComponentInChildren<TextMesh>();
		tm.text = text;
	}

	public void ShowMessage(string unit, string line)
	{
		// The sound coroutine starts before the message coroutine, and this overload never blocks
		// the cursor.
		StartCoroutine(PlaySound.PlayTestSound("menusnd_25"));
		StartCoroutine(ShowMessageCor(unit, line, false));
	}

	public void ShowMessageNew(int id){

		StartCoroutine(PlaySound.PlayTestSound("menusnd_25"));
		// Uses the integer-id lookup, which goes to LocalizatorManager rather than the unit map.
		StartCoroutine(ShowMessage(id,false));
	
	}

	public void ShowMessage(string unit, string line, bool blockCursor)
	{
		StartCoroutine(ShowMessageCor(unit, line, blockCursor));
	}
	
	private IEnumerator ShowMessageCor(string unit, string line, bool blockCursor)
	{
		// Unlike ShowMessageBox, these coroutines create the box even for empty text, and they
		// pass STRING_LENGTH (75) to StringUtil.WordWrap.
		yield return new WaitForEndOfFrame();
		
		_messageBox = (GameObject)Instantiate(_messageBoxPrefab);
		
		MessageBox mb = _messageBox.GetComponent<MessageBox>();
		mb.BlockCursor = blockCursor;
		
		TextMesh tm = _messageBox.GetComponentInChildren<TextMesh>();
		tm.text = StringUtil.WordWrap(Services.Localizator.GetString(unit, line), STRING_LENGTH);
	}

	private IEnumerator ShowMessage(int id, bool blockCursor)
	{
		yield return new WaitForEndOfFrame();
		
		_messageBox = (GameObject)Instantiate(_messageBoxPrefab);
		
		MessageBox mb = _messageBox.GetComponent<MessageBox>();
		mb.BlockCursor = blockCursor;
		
		TextMesh tm = _messageBox.GetComponentInChildren<TextMesh>();
        tm.text = StringUtil.WordWrap(Services.Localizator.GetString(id), STRING_LENGTH);
	}
	
	
	#region IHUD
	
	GameObject IHUD.gameObject
	{
		get	{ return this.gameObject; }
	}
	
	#endregion
}
