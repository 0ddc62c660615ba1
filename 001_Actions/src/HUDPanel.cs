/*
 * Slides the inventory panel between an in and an out position with iTween, using hover, the
 * profile's lock flag and tool dragging to decide when. Hovering brings the panel in. Leaving it,
 * or a repeating 0.7-second check that finds the mouse outside the panel area, sends it out again
 * unless the inventory is locked or a tool is flying. An isMG flag lets BringOut ignore the lock.
 * The box collider is set 220 high as the panel moves out and 140 when a move finishes, and
 * _locker is re-enabled only after a move. Levels with "HO" in their name hide the tab inventory
 * and bring the panel in.
 */
using UnityEngine;
using System.Collections;

public class HUDPanel : MonoBehaviour 
{
    private static bool _blockInput = false;
    
    public static bool BlockInput
    {
        get 
        {
            return _blockInput;
        }
        
        set
        {
            _blockInput = value;
        }
    }
    
    [SerializeField]
    private TabInventory _tabInventory;
    
    [SerializeField]
    private BoxCollider _locker;
    
    [SerializeField]
    private Vector3 _inPos = Vector3.zero;
    
    [SerializeField]
    private Vector3 _outPos = Vector3.zero;
    
    bool _isBringingOut;

    private bool _mouseIsOver;
    
    BoxCollider _boxCollider;

    /// <summary>
    /// World bounds used by CheckMouse: x from -370 to 360 and y up to -250.
    /// </summary>
    Vector2 limitX = new Vector2(-370,360);
    Vector2 limitY = new Vector2(-384,-250);
    private bool flag= true;
    float time =1f;

    private bool isMG;

    private bool isMouseOnLock;

    private bool _isPanelMoving;
    
    void Awake ()
    {
        _boxCollider = (BoxCollider)collider;
    }
    
    void Start ()
    {
        if (Services.SaveLoad.CurrentProfile.InventoryIsLocked)
        {
            // A locked inventory starts at the in position with a 140-high collider; otherwise the
            // collider is 220 high.
            _boxCollider.size = new Vector3 (720,140,-10);
            transform.localPosition = _inPos;
        }
        else
        {
            _boxCollider.size = new Vector3 (720,220,-10);
        }

        // Every 0.7 seconds checks whether the panel should slide out; a rerun from
        // OnLevelWasLoaded replaces the running checks instead of adding to them.
        CancelInvoke("InventoryDown");
        InvokeRepeating("InventoryDown",1,0.7f);
    }
    
    /// <summary>
    /// Unity calls this after each scene load; running Start again reapplies the lock layout and
    /// restarts the repeating check.
    /// </summary>
    private IEnumerator OnLevelWasLoaded()
    {
        Start ();

        string levelName = Application.loadedLevelName;
        
        if (levelName.Contains ("HO"))
        {
            // In "HO" levels the panel moves to Ignore Raycast so mouse events stop reaching it.
            gameObject.layer = LayerMask.NameToLayer ("Ignore Raycast");
            
            _tabInventory.gameObject.SetActiveRecursively (false);
            
            yield return new WaitForSeconds (0.5f);
            
            BringIn ();
        }
        else
        {
            gameObject.layer = LayerMask.NameToLayer ("HUD");
            
            _tabInventory.gameObject.SetActiveRecursively (true);
            
            if (!Services.SaveLoad.CurrentProfile.InventoryIsLocked)
            {
                yield return new WaitForSeconds (0.5f);
                
                BringOut ();
            }
        }
    }
    
    
    void Update ()
    {
        if (!Services.SaveLoad.CurrentProfile.InventoryIsLocked)
        {
            // Dragging or holding a tool cancels any pending delayed slide-out.
            if (_tabInventory.ToolIsFlying || _tabInventory.TakenTool != null)
            {
                StopCoroutine ("BringOutCor");
                _isBringingOut = false;
            }
        }
    }

    void OnMouseEnter ()
    {
        _mouseIsOver = true;

        if (Services.SaveLoad.CurrentProfile.InventoryIsLocked || _tabInventory.ToolIsFlying)
        {
            return;
        }

        if (!_isPanelMoving)
        {
            BringIn ();
        }
    }
    
    IEnumerator OnMouseExit ()
    {
        _mouseIsOver = false;
        
        Camera cam = GameObject.Find("__HUDCamera").camera;
        Ray ray = cam.ScreenPointToRay(Input.mousePosition);
        // Only layer 13 is tested; if the pointer left onto the collider named Lock, the panel
        // stays.
        int layerMask = 1<<13;
        RaycastHit hit;
        if(Physics.Raycast(ray, out hit, 1000, layerMask))
        {
            isMouseOnLock =  hit.collider.name=="Lock";
        }
        else
        {
            isMouseOnLock = false;
        }

        if (isMouseOnLock)
        {
            yield break;
        }

        if (Services.SaveLoad.CurrentProfile.InventoryIsLocked || _tabInventory.ToolIsFlying)
        {
            yield break;
        }
        
        // An exit below y -300 in GUI camera world space ends here and leaves the panel where it
        // is.
        if (Services.GUICamera.ScreenToWorldPoint (Input.mousePosition).y < -300)
        {
            yield break;
        }
         
        if(Physics.Raycast(ray, out hit, 1000, layerMask)&& hit.collider.name=="Lock")
        {
            yield return new WaitForSeconds (0.5f);
            StartCoroutine (OnMouseExit());
            yield return false;
        }
    }
    
    public void BringIn ()
    {        
        _isPanelMoving = true;

        _isBringingOut = true;
        
        _locker.enabled = false;
        // Stops any running tween so in and out moves never overlap, then tweens localPosition
        // through OnMove over 0.5 seconds.
        iTween.Stop (gameObject);
        iTween.ValueTo (gameObject, iTween.Hash (
            "from",transform.localPosition
            , "to", _inPos
            , "time", 0.5f
            , "easetype", iTween.EaseType.easeOutQuad
            , "oncomplete", "OnIn"
            , "oncompletetarget", gameObject
            , "onupdate", "OnMove"
            , "onupdatetarget", gameObject
            ));

       _isPanelMoving = false;
    }
    
    /// <summary>
    /// Moves in like BringIn but finishes in OnInTemporar, which sends the panel out again after
    /// 0.1 seconds.
    /// </summary>
    public void BringInTemporar ()
    {
        _locker.enabled = false;
        iTween.Stop (gameObject);

        iTween.ValueTo (gameObject, iTween.Hash (
            "from",transform.localPosition
            , "to", _inPos
            , "time", 0.5f
            , "easetype", iTween.EaseType.easeOutQuad
            , "oncomplete", "OnInTemporar"
            , "oncompletetarget", gameObject
            , "onupdate", "OnMove"
            , "onupdatetarget", gameObject
            ));   
    }
    
    public void BringOut ()
    {
        bool inventoryIsLocked = Services.SaveLoad.CurrentProfile.InventoryIsLocked;

        // In isMG mode the profile lock is ignored, so the panel can still slide out.
        if (isMG)
        {
            inventoryIsLocked = false;
        }
        
        _isPanelMoving = true;

        // Hover or lock cancels the slide and the panel stays where it is.
        if (_mouseIsOver || inventoryIsLocked)
        {
            return;
        }

        _locker.enabled = false;
        _isBringingOut = false;

        _boxCollider.size = new Vector3(720,220,0);

        iTween.Stop (gameObject);
        iTween.ValueTo (gameObject, iTween.Hash (
            "from",transform.localPosition
            , "to", _outPos
            , "time", 0.5f
            , "easetype", iTween.EaseType.spring
            , "oncomplete", "OnIn"
            , "oncompletetarget", gameObject
            , "onupdate", "OnMove"
            , "onupdatetarget", gameObject
            ));

    }
    
    public void BringOut (float delay)
    {
        // Stopping by name cancels an earlier delayed call, so only the latest delay counts.
        StopCoroutine ("BringOutCor");

        _isBringingOut = false;

        StartCoroutine ("BringOutCor", delay);
    }
    
    
    public IEnumerator BringOutCor (float delay)
    {
        // The flag keeps waits from overlapping and is cleared after the wait whether or not the
        // panel moved.
        if (!_isBringingOut)
        {
            _isBringingOut = true;
            
            yield return new WaitForSeconds(delay);
            
            if (!_mouseIsOver)
            {
                BringOut ();
            }
            
            _isBringingOut = false;
        }
    }
    
    private void OnIn ()
    {
        if (!isMG)
        {
            _locker.enabled = true;
        }

        _boxCollider.size = new Vector3(720,140,0);

        _isPanelMoving = false;
        // Toggles rather than clears: after BringIn set it true this leaves false, and after
        // BringOut set it false this leaves true, so InventoryDown skips an already-out panel.
        _isBringingOut = !_isBringingOut;
    }
    
    private void OnInTemporar ()
    {
        _locker.enabled = true;
        // 160 high here, compared with 140 after a normal move.
        _boxCollider.size = new Vector3(720,160,0);
        
        BringOut (0.1f);
    }
    
    void OnMove (Vector3 localPos)
    {
        transform.localPosition = localPos;
    }



    public void SetPanelLock (bool val)
    {
        if (val)
        {
            BringIn ();
        }

        // Order matters when unlocking: the flag is cleared before BringOut, which returns early
        // while it is set.
        Services.SaveLoad.CurrentProfile.InventoryIsLocked = val;

        if (!val)
        {
            BringOut ();
        }
    }
    
    public void SetPanelLockMG (bool val)
    {
        if (val)
        {
            BringIn ();
        }
        
        if (!val)
        {
            BringOut ();
        }
    }

    public void setIsMg(bool val)
    {
        // Stores the inverse, so setIsMg(true) leaves isMG false.
        isMG = !val;
    }
    bool CheckMouse()
    {
        Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        // True when the pointer is left of -370, right of 360 or above -250; a point at (0, -300)
        // is inside and gives false.
        return (pos.x < limitX.x || pos.x > limitX.y || pos.y > limitY.y) ? true : false;
    } 
    private void InventoryDown()
    {
        if (CheckMouse() && !_isBringingOut && !Services.SaveLoad.CurrentProfile.InventoryIsLocked && !_tabInventory.ToolIsFlying)
        {
            // Each qualifying tick adds 0.5; starting from 1, the second tick reaches 2.0 and
            // slides the panel out, and after the reset to 0 four ticks are needed (0.5, 1, 1.5,
            // 2).
            time += 0.5f;

            if (time > 1.5f)
            {
                BringOut();
                time = 0;
            }
        }
    }
}
