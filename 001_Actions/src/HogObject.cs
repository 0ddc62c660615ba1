/*
 * One findable item of a hidden-object scene. Its used and dead flags live in the save profile
 * under a key built from the level and object name, and Awake reads them. HogLocation switches it
 * between passive and active, where active means its collider is on and its label is listed in the
 * HUD. A click that passes the checks in OnMouseDown records the item as used, plays the collapse
 * animation and calls the registered callback. It then removes the label and destroys the object.
 * DirectSelectedByScript does the same without the checks or the animation.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Базовый скрипт для объектов, которые нужно создать в игре.
/// 
/// Мы должны перетащить этот и вспомогательные (ITween и т.д) 
/// скрипты, а также атлас объекта и его текстуру в папку с 
/// соответствующим именем локации. 
/// </summary>

[RequireComponent(typeof(BoxCollider))]

public class HogObject : MonoBehaviour
{
	
	public delegate void OnSelected();	
	private OnSelected _callBack;
	
	[SerializeField]
	protected bool _consistent;
	[SerializeField]
	protected StringID _labelID;
	[SerializeField]
	protected bool _dessert;
 	[SerializeField]
    protected bool _isDisabledUntil;	
	[SerializeField]
	protected Actions.GlobalBool _boolName;	
	
	[HideInInspector]
	public bool Used;

	[SerializeField]
	protected Color _color = Color.green;	
	protected Vector3 _scale = Vector3.one;

	private string _varName = string.Empty;
	private IHUD _hud;
	private bool _active = true;
	private GameObject _shadow;
	private bool _dead = false;

   
	[HideInInspector]
    public StringID labelID
    {
        get { return _labelID; }
        set { _labelID = value; }
    }
	
	[HideInInspector]
	public bool Consistent
	{
		get { return _consistent; }
	}
	
	[HideInInspector]
	public bool Dessert
	{
		get { return _dessert; }
	}
	
	[HideInInspector]
	public bool Active
	{
		get { return _active; }
	}	
		
	[HideInInspector]
	public bool Dead
	{
		get { return _dead; }
	}

    [HideInInspector]
    public bool IsDisabledUntil
    {
        get { return _isDisabledUntil; }
    }

    [HideInInspector]
    public Actions.GlobalBool DisableBoolName
    {
        get { return _boolName; }
    }

	void Awake()
	{
		// Profile key for the used flag; the dead flag uses the same key with ".dead" added.
		_varName = "Scene("+Services.SaveLoad.CurrentProfile.CurrentLevel+")."+name;	
		
		var dead = Services.SaveLoad.CurrentProfile.Hash[_varName+".dead"];
		if(dead != null){
			_dead = Convert.ToBoolean(dead);
		}
		var used = Services.SaveLoad.CurrentProfile.Hash[_varName];
		if(used != null) {
			Used = Convert.ToBoolean(used);
		}
		_hud = Services.HUD;
		// A dessert item is never consistent, so HogLocation files it as dessert unless it is
		// already used.
		if (_dessert) _consistent = false;
		
		Transform shadowT=transform.FindChild("shadow");	
		if(shadowT) {
			_shadow=shadowT.gameObject;
		}
	}
	public void RegDelegate(OnSelected callBack){
		// Only one callback is kept; a later call replaces the earlier one.
		_callBack = callBack;
	}
	
	public IEnumerator SetDead() {
		_dead = true;
		Services.SaveLoad.CurrentProfile.Hash[_varName+".dead"] = true;	
		yield return null;
	}	
	
	public void SetSelected(){
		if(_hud.TabsToggle != null) {
			_hud.TabsToggle.SetToggledOn();
		}
		_hud.TabList.DisableTextLabel(gameObject,new HiddenObject.TextLabel(labelID));
		Destroy(gameObject);
	}
	
	public void SetActive() {
		var bc = GetComponent<BoxCollider>();
		bc.enabled = true;
		_active = true;
		_hud.TabList.AddTextLabel(gameObject,new HiddenObject.TextLabel(labelID,_color,Vector3.zero,false));
	}
	
	public void SetPassive() {
		var bc = GetComponent<BoxCollider>();
		bc.enabled = false;
		_active = false;
	}
	

	/// <summary>
	/// Forces the item to be removed at startup
	/// </summary> 
	public void DirectSelectedByScript() {
		SetPassive();
		Services.SaveLoad.CurrentProfile.Hash[_varName] = true;	
		
		if (_callBack != null)
			_callBack();
		SetSelected();
	}


	protected virtual IEnumerator OnMouseDown() {
			
		// A click counts only while the script is enabled, no tool is taken, the cursor shows the
		// active icon and the pixel under the click is opaque enough.
		if ((enabled && _hud.TabInventory.TakenTool == null)&&(Services.Cursor.Icon == CursorIcon.Active)&&(OpaqueAreaHit()))
		{
		    #region Animated collapse
			SetPassive();				
			Services.SaveLoad.CurrentProfile.Hash[_varName] = true;	
			
			yield return StartCoroutine(Collapse());
		    #endregion

			if (_callBack != null)
				_callBack();
			SetSelected();
		}
	}

	private IEnumerator Collapse()
	{
		if(_shadow){
			_shadow.active = false;
		}
				
		// Disabling the script and moving the object to the Ignore Raycast layer keeps a second
		// click from restarting the collapse.
		enabled = false;
		gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");

		while(_scale.x < 1.5f) {
			// Starting from scale 1, x and y grow by 4 per second to 1.5, about 0.125 s, while the
			// item drifts left and up and spins 60 degrees a second. The next loop shrinks them by
			// 2 per second to 0, about 0.75 s.
			_scale.x += 4f*Time.deltaTime;
			_scale.y += 4f*Time.deltaTime;
			transform.localScale=_scale;
			
			transform.position+=new Vector3(-50f*Time.deltaTime,100f*Time.deltaTime,0f);				
			transform.Rotate(new Vector3(0f, 0f, 1f), 60f * Time.deltaTime);
			yield return null;
		}
		
		while(_scale.x > 0) {
			_scale.x -= 2f*Time.deltaTime;
			_scale.y -= 2f*Time.deltaTime;			
			transform.localScale=_scale;
			yield return null;
		}
		transform.localScale = Vector2.zero;
	}
    
    private bool OpaqueAreaHit()
    {
        Vector2 clickPosition = Services.GUICamera.ScreenToWorldPoint(Input.mousePosition);

        exSprite spriteComponent = GetComponent<exSprite>();
        Vector2 itemPosition = transform.position;

        Color hitColor = Color.white;
        if (spriteComponent != null && spriteComponent.atlas)
        {
            // Click offset from the point half the sprite's width and height below and left of its
            // position: a 100 by 80 sprite at (10, 20) clicked at (30, 30) gives (70, 50).
            Vector2 pixelCoordinates = new Vector2(clickPosition.x - (itemPosition.x - spriteComponent.width / 2),
                                                   clickPosition.y - (itemPosition.y - spriteComponent.height / 2));
            Rect elementCoordinates = spriteComponent.GetCurrentElement().coords;
            Texture2D objectTexture = spriteComponent.atlas.texture;
            hitColor = objectTexture.GetPixelBilinear(elementCoordinates.x + pixelCoordinates.x / objectTexture.width,
                                                      elementCoordinates.y + pixelCoordinates.y / objectTexture.height);
        }
        else
        {
            // Without a sprite or an atlas, any click on the collider counts.
            return true;
        }
        
        return hitColor.a > 0.5;
    }
}
