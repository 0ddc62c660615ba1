using UnityEngine;
using System.Collections;

/// <summary>
/// Render target.
/// </summary>
public class RenderTarget : MonoBehaviour 
{
    private Camera _mainCamera;                       // reference to camera that renders greay pause screen
    [SerializeField] private GameObject _renderObject;// quad object that will show the rendering texture
    [SerializeField] private Camera _targetCamera;    // camer to render
    private bool _isInitialized;                      // is component initialized
    private int _remCurrCullings;                     // remeber current cullings value in main camera
    private PlayMakerFSM _fsmSparks;
    private string _messGUI = string.Empty;

    #region Properties
    public bool isInitialized
    {
        get
        {
            return _isInitialized;
        }
    }
    #endregion  
    
    // This function is called when the script instance is being loaded.
    void Awake () 
    {
        // find SparkFSM
        PlayMakerFSM[] fsms = GetComponents<PlayMakerFSM>();
        foreach (var fsm in fsms)
        {
            if(fsm.FsmName == "SparkHandler")
            {
                _fsmSparks = fsm;
            }
        }

        // The capture camera stays off until Disable starts a freeze.
        _targetCamera.enabled = false;
	    _mainCamera = GetComponent<Camera>();
	    _remCurrCullings = _mainCamera.cullingMask;

        // show cursor
        Services.Cursor.Icon = CursorIcon.Arrow;
	}

    void Start()
    {
        _isInitialized = true;
    }
	
    /// <summary>
    /// Enable render mode
    /// </summary>
    public void Enable()
    {
        // restore main camera
        if(_mainCamera != null)
        {
            _mainCamera.targetTexture = null;
            // This restores the culling mask saved by Disable, or the one Awake found if Disable
            // has not run yet.
            _mainCamera.cullingMask = _remCurrCullings;
        }

        // disable render object
        if(_renderObject != null)
        {
            _renderObject.renderer.enabled = false;
        }

        // disable fs camera
        if(_targetCamera != null)
        {
            _targetCamera.enabled = false;
        }
        
        // Requires a PlayMakerFSM named "SparkHandler" on this object. Without it _fsmSparks is
        // null and this call throws.
        _fsmSparks.Fsm.Event("Activate");
    }

    /// <summary>
    /// This freezes the current view into a texture shown on a quad and then blanks the main
    /// camera, producing the pause backdrop.
    /// </summary>
    public IEnumerator Disable()
    {
        int ScrWidth = Screen.width;
        int ScrHeight = Screen.height;
        float aspect = _mainCamera.aspect;
        RenderTexture rt = new RenderTexture(ScrWidth, ScrHeight, 0);
        _mainCamera.targetTexture = rt;
        _renderObject.renderer.material.mainTexture = rt;
        _renderObject.renderer.enabled = true;
        _targetCamera.enabled = true;

        // set render quad scale and position
        float scaleX = 0;
        float scaleY = 0;

        scaleY = 12;
        // The quad is 12 units tall and keeps the screen aspect. At 16:9 this gives about 21.3 by
        // 12.
        scaleX = aspect * scaleY;
        _renderObject.transform.localScale = new Vector3(scaleX, scaleY, 1);

        // The quad is offset by half its size times 64 so it ends up centered. This assumes the
        // quad mesh spans 64 units.
        _renderObject.transform.localPosition = new Vector3(-scaleX * 64 * 0.5f, -scaleY * 64 * 0.5f, 1);

        // Waiting one frame lets the main camera render a frame into rt before the culling mask is
        // cleared.
        yield return new WaitForEndOfFrame();

        // remember main camer culler and hide all objects for screenshot
        _remCurrCullings = _mainCamera.cullingMask;
        // A culling mask of 0 hides every layer, so only the captured texture stays visible.
        _mainCamera.cullingMask = 0;

        // set render camera in start position
        _mainCamera.targetTexture = null;

        _fsmSparks.Fsm.Event("Stop");

        yield break;
    }

    /// <summary>
    /// OnGUI this instance.
    /// </summary>
    void OnGUI() 
    {
    }

    public void PrintScreen()
    {
        // Enable first restores the camera, so the new capture is not taken from an already
        // blanked view.
        Enable();
        StartCoroutine(Disable());
    }
}
