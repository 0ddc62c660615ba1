/*
 * Zoom panel that, when its object is enabled, grows from zero scale while flying from
 * _initialPosition to the origin, and closes again on a click outside it. Awake places it at
 * _initialPosition with zero scale, and Start turns the whole hierarchy off, so each later enable
 * runs Activation through OnEnable. Deactivation reverses both tweens and turns the hierarchy off
 * again. _isOpened is set only once Activation's tweens end and is cleared when the zone closes,
 * and click-to-close works only while it is set.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Клас может позволить приближать камеру к интересующему нас участку. 
/// Это работает следующим образом: изначально у нас есть некий объект, 
/// в который мы хотим переместить камеру. 
/// На него вешаем этот скрипт. 
/// Далее создаем пустой объект и присваиваем ему ссылку на этот объект и клас.
/// Пустой объект и будет той зоной, в районе которой можно кликнуть и осуществить зум.
/// Если все сделано правильно - зум работает корректно, 
/// при расннеплее все интерактивные объекты возвращаются на свои изначальные позиции.
/// </summary>
 
[AddComponentMenu("GameLogic/ZoomZone")]
public class ZoomZone : MonoBehaviour
{
	[SerializeField]
	private GameObject _CloseButton;
	
	[SerializeField]
	private Vector3 _initialPosition = Vector3.zero;
	private bool _isOpened = false;
	
	[SerializeField]
    private bool _canCloseOnClick = true;
	
	private RenderTarget _renderTarget;
	
	private void Awake() {
		_renderTarget = Camera.main.GetComponent<RenderTarget>();
		this.transform.position = _initialPosition;
		// If no close button is assigned, a child named "CloseBtn" is used when present.
		if (_CloseButton == null) 
		{
			Transform closeButton = transform.FindChild("CloseBtn");
			if (closeButton != null) {
				_CloseButton = closeButton.gameObject;
			}
		}
		
		TotalSaver[] savers = GetComponentsInChildren<TotalSaver>();
		//отключаем состояния объектов в зуме
		foreach (TotalSaver saver in savers)
		{
			saver.storeActiveState = false;
		}		
		transform.localScale = Vector3.zero;
	}
		
	private void Start ()
	{	//сбрасываем состояние зоны на начало игры
		// Because the hierarchy is off at start, the zone opens only when something enables it
		// again.
		gameObject.SetActiveRecursively(false);
 	}
	
	private void OnEnable()
	{
        // An already open zone is not animated again.
        if (!_isOpened)
        {
            StartCoroutine("Activation");
        }
	}

    private void Update() 
    {   
        if (_canCloseOnClick)
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (Services.HUD.TabInventory.TakenTool == null && _isOpened)
                {
                    Vector3 rayStart = Services.GUICamera.ScreenToWorldPoint(Input.mousePosition);
                    rayStart.z = -100f;
                    RaycastHit[] hits = Physics.RaycastAll(rayStart, new Vector3(0, 0, 500));

                    // ignore clicks over the inventory tab
                    if (Services.GUICamera.ScreenToWorldPoint(Input.mousePosition).y < -280f)
                    { return; }

                    bool mustClose = true;
                    foreach (RaycastHit hit in hits)
                    {
                        // The zone stays open if any collider under the click has the zone's name,
                        // carries a Tool or has "tutorial" in its name; any other click, empty
                        // space included, closes it.
                        if (hit.collider.name == this.name) { mustClose = false; break; }
                        if (hit.collider.GetComponent<Tool>() != null) { mustClose = false; break; }
                        if(hit.collider.name.Contains("tutorial")) { mustClose = false; break; }
                    }               
                
                    if (mustClose) { StartCoroutine("Deactivation"); }
                }	
            }
        }		
    }
    
    IEnumerator Activation()
    {
        if(_renderTarget.isInitialized)
            StartCoroutine(_renderTarget.Disable());
        if (_CloseButton != null)
        {
            _CloseButton.transform.localScale = Vector3.zero;
        }

        iTween.ScaleTo(this.gameObject, iTween.Hash(
            "scale", Vector3.one,
            "time", 1.0f,
            "easetype", iTween.EaseType.spring));

        iTween.MoveTo(this.gameObject, iTween.Hash(
            "position", Vector3.zero,
            "time", 1.0f,
            "easetype", iTween.EaseType.spring));
        // Waits until both tweens on this object have finished.
        while (iTween.Count(this.gameObject) > 0)
        {
            yield return null;
        }
        // MoveTo ends at the origin, and this line restores the stored depth, e.g. an initial
        // position of (300, 200, -5) ends at (0, 0, -5).
        transform.position += Vector3.forward * _initialPosition.z;
        _isOpened = true; 
        
        if (_CloseButton != null)
        {
            iTween.ScaleTo(_CloseButton, iTween.Hash(
                "scale", Vector3.one,
                "time", 0.25f,
                "easetype", iTween.EaseType.easeOutBack));
        }
    }
    private IEnumerator Deactivation()
    {
		Services.Cursor.Icon = CursorIcon.Arrow;
        if (_CloseButton != null)
        {
			iTween.ScaleTo(_CloseButton, iTween.Hash(
							"scale", Vector3.zero,
							"time", 0.25f,
							"easetype", iTween.EaseType.easeInBack));
			// The close button shrinks fully before the zone starts to close.
			while (iTween.Count(_CloseButton) > 0)
			{
				yield return null;
			}
            
		}    
        iTween.ScaleTo(this.gameObject, iTween.Hash(
                "scale", Vector3.zero,
                "time", 0.4f,
                "easetype", iTween.EaseType.linear));
		iTween.MoveTo(this.gameObject, iTween.Hash(
            "position", _initialPosition,
            "time", 0.4f,
            "easetype", iTween.EaseType.linear));
        while (iTween.Count(this.gameObject) > 0)
        {
            yield return null;
        }
        transform.localScale = Vector3.zero;
        gameObject.SetActiveRecursively(false);
        // The render target disabled by Activation is enabled again once the zone is closed.
        if(_renderTarget.isInitialized)
            _renderTarget.Enable();
        _isOpened = false;
    }

	void OnApplicationPause(bool pause)
	{
		if(pause)
		{
			// On pause the zone closes at once, without tweens, to the same state Deactivation
			// leaves.
			transform.position = _initialPosition;		
			transform.localScale = Vector3.zero;
			
			gameObject.SetActiveRecursively(false);
            if(_renderTarget.isInitialized)
                _renderTarget.Enable();
            _isOpened = false;
        }
    }

    public void BlockInput()
    {
        // While this is false, clicks outside leave the zone open; AllowInput turns it back on and
        // regrows the close button.
        _canCloseOnClick = false;
        if (_CloseButton != null)
        {
            iTween.ScaleTo(_CloseButton, iTween.Hash(
                            "scale", Vector3.zero,
                            "time", 0.25f,
                            "easetype", iTween.EaseType.easeInBack));
        }
    }

    public void AllowInput()
    {
        _canCloseOnClick = true;
        if (_CloseButton != null)
        {
            iTween.ScaleTo(_CloseButton, iTween.Hash(
                            "scale", Vector3.one,
                            "time", 0.25f,
                            "easetype", iTween.EaseType.easeOutBack));
        }
    }
    public void HideZone()
    {
        StartCoroutine("Deactivation");
    }
    public void ShowZone()
    {
        StartCoroutine("Activation");
    }

}
