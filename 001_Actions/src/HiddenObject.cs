/*
 * Turns an object into one of the hidden objects to find. In OnAwake and OnStart, saved state, a
 * random draw or the _consistent flag decides whether it takes one of a capped number of slots,
 * and each chosen object gets a HUD tab-list label. AddTextLabel, RemoveTextLabel and
 * ChangeTextLabel move objects into or out of play by toggling enabled and the collider size. A
 * click on an opaque pixel plays the Collapse animation, and static counters shared by all
 * instances decide when everything is collected.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(BoxCollider))]
public class HiddenObject : Serializable
{
	/// <summary>
	/// Label event arguments; any field a constructor doesn't set keeps the default below: green,
	/// zero offset, not disabled.
	/// </summary>
	public class TextLabel : EventArgs
	{
		public TextLabel(StringID id, bool disabled)
		{
			this.id = id;
			this.disabled = disabled;
		}
		
		public TextLabel(StringID id, Color color)
		{
			this.id = id;
			this.color = color;
		}
		
		public TextLabel(StringID id, Color color, Vector3 offset, bool disabled)
		{
			this.id = id;
			this.disabled = disabled;
			this.color = color;
			this.offset = offset;
		}
		
		public TextLabel(StringID id)
		{
			this.id = id;
		}
		
		public bool					disabled = false;
		public Color				color = Color.green;
		public StringID				id = new StringID();
		public Vector3				offset = Vector3.zero;
	}
	
	public static event Handler onCollected;
	public static event Handler<TextLabel> onCollapsing;
	public static event Handler<TextLabel> onCollapsed;
	public event Handler			onInitialized;
	public StringID labelID { get { return _labelID; } set { _labelID = value; } }
	
	/// <summary>
	/// Needs at least one collection, so zero collected out of zero hidden counts as incomplete.
	/// </summary>
	public static bool IsComplete { get { return _nCollectedObjects == _nHiddenObjects && _nCollectedObjects != 0; } }

	public static int NHiddenObjects
	{
		get { return _nHiddenObjects; }
		set { _nHiddenObjects = value; }
	}

	public static int NCollectedObjects
	{
		get { return _nCollectedObjects; }
		set { _nCollectedObjects = value; }
	}

	public static int NMaxHiddenObjects
	{
		get { return _nMaxHiddenObjects; }
		set { _nMaxHiddenObjects = value; }
	}

	public bool Collapsed
	{
		get { return _collapsed; }
	}

	public bool Collectible
	{
		get { return _collectible; }
		set { _collectible = value; }
	}

	public bool Consistent
	{
		get { return _consistent; }
	}

    public Color Color
    {
        set { _color = value; }
        get { return _color; }
    }

    public Vector3 LabelOffset
    {
        get { return _labelOffset; }
        set { _labelOffset = value; }
    }

	[SerializeField]				protected bool					_consistent = false;
	[SerializeField]				protected StringID				_labelID;
	[SerializeField]				protected Color					_color = Color.green;

	protected Vector3				_scale = Vector3.one;
	/// <summary>
	/// Vector3.zero means no size is stashed, so a restore happens only once per stash.
	/// </summary>
	protected Vector3				_storedColliderSize = Vector3.zero;
	protected Vector3				_labelOffset = Vector3.zero;
	
	private IHUD					_hud;
	private bool					_collapsed = false;
	private bool					_collectible = false;
	private GameObject				_shadow;
	private static int				_nMaxHiddenObjects = 15;
	private static System.Random	_random = new System.Random();
	private static int				_nHiddenObjects = 0;
	private static int				_nCollectedObjects = 0;

	protected override void OnSaving(Hashtable sdm)
	{
		sdm["_collected"] = _collapsed;
	}

	protected override void OnAwake(Hashtable sdm)
	{
		_hud = Services.HUD;
		
		var shadowTransform = transform.FindChild("shadow");
		
		if (shadowTransform)
		{
			_shadow = shadowTransform.gameObject;
			
			var ts = _shadow.GetComponent<TotalSaver>();
			
			if (!ts) ts = _shadow.AddComponent<TotalSaver>();
		}
		
		if (sdm != null)
		{
			// The assignment inside the condition restores the flag; a collapsed object gets its
			// label back, stays at zero scale and is counted as collected again.
			if (_collapsed = (bool)sdm["_collected"])
			{
				AddTextLabel();
				
				transform.localScale = Vector2.zero;
				
				_nCollectedObjects++;
			}
		}
		else
		{
			// About half qualify: values 501 to 999 out of 0 to 999, which is 499 in 1000. A
			// qualifying or _consistent object takes a slot only while the count is under the cap.
			_collectible = _random.Next(0, 1000) > 500;
			
			if (enabled && _nHiddenObjects < NMaxHiddenObjects)
				if (_consistent || _collectible)
				{
					AddTextLabel();

					return;
				}
			
			_collectible = false;
		}
	}

	protected override void OnStart(Hashtable sdm)
	{
		// Fills free slots with objects that OnAwake left out; if every OnAwake runs before any
		// OnStart, OnAwake's picks claim slots first.
		if (_nHiddenObjects < NMaxHiddenObjects && !_collectible && !_collapsed)
			AddTextLabel();
		
		// Non-collectible objects are disabled and their collider is shrunk to zero, with the size
		// stashed for AddTextLabel or CoreAddTextLabel to restore.
		if (!(enabled = _collectible))
		{
			var boxCollider = GetComponent<BoxCollider>();
			
			_storedColliderSize = boxCollider.size;
			boxCollider.size = Vector3.zero;
		}

		EventExtensions.Fire(onInitialized, gameObject, EventArgs.Empty);
	}
	
	private void OnDestroy()
	{
		_hud.TabList.ResetLabels();

		_nHiddenObjects = 0;
		_nCollectedObjects = 0;
	}

	public static void ClearHiddenLabels()
	{
		_nHiddenObjects = 0;
		_nCollectedObjects = 0;

		Services.HUD.TabList.RemoveHiddenLabels();
	}

	/// <summary>
	/// Each call adds one to _nHiddenObjects; RemoveTextLabel takes one off, while ChangeTextLabel
	/// hands the slot to another object and leaves the count alone.
	/// </summary>
	public void AddTextLabel()
	{
		enabled = true;
		
		var boxCollider = GetComponent<BoxCollider>();
		
		if (_storedColliderSize != Vector3.zero)
		{
			boxCollider.size = _storedColliderSize;
			_storedColliderSize = Vector3.zero;
		}
		
		_collectible = true;
		_nHiddenObjects++;
		
		renderer.enabled = !_collapsed;

		StartCoroutine(AddTextLabelCor());
	}

	private IEnumerator AddTextLabelCor()
	{
		// The label reaches the tab list one frame later, and it is disabled if the object is
		// already collapsed.
		yield return null;

		_hud.TabList.AddTextLabel(gameObject, new TextLabel(labelID, _color, _labelOffset, _collapsed));
	}

	public void RemoveTextLabel(float time, bool mustAnimate)
	{
		enabled = false;
		
		var boxCollider = GetComponent<BoxCollider>();
		
		if (boxCollider.size != Vector3.zero)
		{
			_storedColliderSize = boxCollider.size;
			boxCollider.size = Vector3.zero;
		}
		
		_collectible = false;
		
		StartCoroutine(_hud.TabList.RemoveTextLabel(this, time, mustAnimate));
		
		_nHiddenObjects--;
	}

	/// <summary>
	/// Does what AddTextLabel does but without counting or adding a label, for an object that takes
	/// over a slot in ChangeTextLabel.
	/// </summary>
	public void CoreAddTextLabel()
	{
		enabled = true;

		var boxCollider = GetComponent<BoxCollider>();

		if (_storedColliderSize != Vector3.zero)
		{
			boxCollider.size = _storedColliderSize;
			_storedColliderSize = Vector3.zero;
		}

		_collectible = true;
	}

	public void ChangeTextLabel(HiddenObject newHO, float time)
	{
		enabled = false;

		var boxCollider = GetComponent<BoxCollider>();

		if (boxCollider.size != Vector3.zero)
		{
			_storedColliderSize = boxCollider.size;
			boxCollider.size = Vector3.zero;
		}

		_collectible = false;

		StartCoroutine(_hud.TabList.ChangeTextLabel(this, newHO, time));
		
		newHO.CoreAddTextLabel();
	}

	private IEnumerator Collapse()
	{
		_collapsed = true;
		enabled = false;
		
		if (_shadow)
			_shadow.active = false;

		// Moving to the Ignore Raycast layer stops mouse events from reaching the object during
		// the animation.
		gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
		
		EventExtensions.Fire(onCollapsing, gameObject, new TextLabel(labelID, enabled));

		// Starts from _scale (1,1,1 at first), not from the transform's scale. x and y grow by 4
		// per second up to 1.5, about 0.125 s, while the object drifts up-left and spins; then
		// they shrink by 2 per second to 0, about 0.75 s.
		while (_scale.x < 1.5f)
		{
			_scale.x += 4f * Time.deltaTime;
			_scale.y += 4f * Time.deltaTime;
			
			transform.localScale = _scale;
			transform.position += new Vector3(-50 * Time.deltaTime, 100 * Time.deltaTime, 0);

			transform.Rotate(new Vector3(0, 0, 1), 60f * Time.deltaTime);
			
			yield return null;
		}
		
		while (_scale.x > 0)
		{
			_scale.x -= 2f * Time.deltaTime;
			_scale.y -= 2f * Time.deltaTime;
			
			transform.localScale = _scale;
			
			yield return null;
		}
		
		transform.localScale = Vector2.zero;
		
		_nCollectedObjects++;
	}

	protected virtual IEnumerator OnMouseDown()
	{
		// A click counts only while the component is enabled, with no tool held, the arrow cursor
		// showing and an opaque pixel under the mouse.
		if (enabled && _hud.TabInventory.TakenTool == null && Services.Cursor.Icon == CursorIcon.Arrow && OpaqueAreaHit())
		{
			yield return StartCoroutine(Collapse());

			renderer.enabled = false;
			
			if (_hud.TabsToggle != null)
				_hud.TabsToggle.SetToggledOn();
			
			_hud.TabList.DisableTextLabel(gameObject, new TextLabel(labelID));

			EventExtensions.Fire(onCollapsed, gameObject, new TextLabel(labelID, enabled));
			
			if (_nCollectedObjects == _nHiddenObjects)
				EventExtensions.Fire(onCollected, gameObject, EventArgs.Empty);
		}
	}

    #region messages

    /// <summary>
    /// Visibility also sets enabled; a non-collectible object keeps its zero-size collider, so
    /// becoming visible doesn't restore its click area.
    /// </summary>
    private void OnBecameVisible()
    {
        Services.HUD.TabList.ChangeLabelColor(gameObject, new TextLabel(_labelID, Color.green));

        enabled = true;
    }

    private void OnBecameInvisible()
    {
        Services.HUD.TabList.ChangeLabelColor(gameObject, new TextLabel(_labelID, Color.red));

        enabled = false;
    }

    #endregion messages

    public void UpdateLabelColor()
    {
        if (renderer.enabled == false || !renderer.isVisible)
        {
            Services.HUD.TabList.ChangeLabelColor(gameObject, new TextLabel(_labelID, Color.red));
        }

        else
        {
            Services.HUD.TabList.ChangeLabelColor(gameObject, new TextLabel(_labelID, Color.green));
        }
    }

	private bool OpaqueAreaHit()
	{
		var hitPoint = (Vector2)Services.GUICamera.ScreenToWorldPoint(Input.mousePosition);
		var sprite = GetComponent<exSprite>();
		var pos = (Vector2)transform.position;
		var hitColor = Color.white;
		
		if (sprite != null && sprite.atlas)
		{
			// Point relative to the sprite's lower-left corner, taking the sprite as centred on
			// its position: width 100 and height 80 at (10,20), with the mouse at (30,25), gives
			// (70,45).
			var relativePoint = new Vector2(hitPoint.x - (pos.x - (sprite.width / 2)), hitPoint.y - (pos.y - (sprite.height / 2)));
			var coords = sprite.GetCurrentElement().coords;
			var tex = sprite.atlas.texture;

			// Dividing by the texture size turns that offset into a UV offset added to the
			// element's atlas coords, so one world unit counts as one texel.
			hitColor = tex.GetPixelBilinear(coords.x + relativePoint.x / tex.width, coords.y + relativePoint.y / tex.height);
		}
		else return true;
		
		return hitColor.a > 0.5f;
	}
}
