/*
 * Lays out CoreTool objects in a horizontal row of slots derived from the box collider's width,
 * and animates newly gained tools flying into that row. _toolList holds display order and
 * _toolNames holds the names that OnSaving writes to the current profile. The rebuild paths (level
 * load, ChangePerson, the scroll and add helpers) read those names back through AddTool(string),
 * which clones a prefab and places it via AddTool(Tool). Slot occupancy lives in each _slots
 * entry's w component and is reset whenever Clear rebuilds the slot array. Both flight coroutines
 * set ToolIsFlying, raise a HUD blocker and the HUD panel, and can pause for a click on a message
 * window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using HutongGames.PlayMaker;

[RequireComponent (typeof(BoxColliderGear))]
public class Inventory : MonoBehaviour
{
	[SerializeField] private GameObject _newToolWindowPrefab;
    
	/// <summary>
	/// Added to every slot position, so it shifts the whole row; its y and z become each slot's y
	/// and z.
	/// </summary>
	[SerializeField] private Vector3 _offset = Vector2.zero;
	[SerializeField] private Vector2 _slotSize = new Vector2(50f, 50f);
	[SerializeField] private HUDPanel _hudPanel;
	[SerializeField] protected Color _textLabelColor = Color.white;
	public List<GameObject> ToolPrefabList = new List<GameObject>();

	/// <summary>
	/// Names in insertion order; this list, not _toolList, is what gets saved and what the rebuild
	/// loops read back.
	/// </summary>
	private List<string> _toolNames = new List<string>();
    private int _nSlots = 0;
    /// <summary>
    /// Slot positions local to the inventory, with x measured from the collider's centre; w is 0
    /// for a free slot and 1 once AddTool(Tool) claims it.
    /// </summary>
    private Vector4[] _slots;
    private BoxCollider _boxCollider;
    private Vector3 _colliderSize;
	/// <summary>
	/// The first _nSlots entries sit in slots; the rest are parked two collider heights below.
	/// </summary>
	private List<CoreTool> _toolList = new List<CoreTool>();
    private bool _toolIsFlying = false;
	/// <summary>
	/// Static, so every inventory shares it; Item reads it to suppress hover labels while a tool is
	/// held.
	/// </summary>
	protected static Tool _takenTool = null;

	public Vector2 slotSize{get{return _slotSize;}}
	public static Color textLabelColor{get;set;}
	public static Tool takenTool{get{return _takenTool;}set{_takenTool = value;}}
	public Vector3 colliderSize{get{return _colliderSize;}}
	
	public bool empty
	{
		get
		{
			return _toolList.Count == 0;
		}
	}
    
    public bool ToolIsFlying
	{
		get
		{
			return _toolIsFlying;
		}
	}

	void OnSaving(GameObject sender, EventArgs e)
	{
		// Unity's overloaded comparison makes a destroyed inventory equal null, so a handler left
		// behind by one unsubscribes itself instead of writing.
		if (this != null)
			Services.SaveLoad.CurrentProfile.ToolNames = new List<string>(_toolNames);
		else
			Services.SaveLoad.onSaving -= OnSaving;
	}

	void Awake()
	{
		Services.SaveLoad.onSaving += OnSaving;
		textLabelColor = _textLabelColor;
		_boxCollider = GetComponent<BoxCollider>();
        
		_colliderSize = _boxCollider.size;
		// Whole slots that fit across the collider; this must be at least one, since it is the
		// divisor on the next line.
		_nSlots = (int)(_colliderSize.x / _slotSize.x);
        
		// The leftover width is truncated to whole units and split by integer division into a gap
		// per slot. Example: width 330 and slot 50 give 6 slots, remainder 30, padding 5, half
		// padding 2.5.
		float padding = (int)(_colliderSize.x % _slotSize.x) / _nSlots;
		float halfPadding = padding / 2;
		_slots = new Vector4[_nSlots];

		// Clamping comes after the layout, so it only changes the scale that tools get to fit a
		// slot.
		if (_slotSize.y > _colliderSize.y)
			_slotSize.y = _colliderSize.y;

		for (int i = 0; i < _nSlots; i++)
		{
			// Continuing the example with zero offset, slot 0 lands at x = 2.5 + 25 - 165 = -137.5
			// and slot 5 at 137.5. The Vector3 converts to a Vector4 with w 0, so every slot
			// starts free.
			Vector3 slot = new Vector3()
			{
				x = halfPadding + i * padding +_slotSize.x/ 2  + i * _slotSize.x - _colliderSize.x / 2 + _offset.x,
				y = _offset.y,
				z = _offset.z
			};
			_slots[i] = slot;
		}
	}

	void Start()
	{
	}
	
	/// <summary>
	/// With withClear, rebuilds tool objects from the saved names. Without it, only appends the
	/// names to _toolNames, so they are saved again but no objects appear.
	/// </summary>
	public void ChangePerson(bool withClear = true)
    {
		if (withClear)
        	Clear();

        List<string> newList = new List<string>(Services.SaveLoad.CurrentProfile.ToolNames);

        Debug.Log("BEGIN ADD TOOLS:" + newList.Count + " count");

        foreach (string name in newList)
        {
            Debug.Log("--ADD TOOL:" + name);
			if (withClear)
            	AddTool(name);
            else
            	_toolNames.Add(name);
        }
    }

	/// <summary>
	/// Scene index 0 is skipped. The Contains check means a name saved twice yields one tool,
	/// because AddTool records each name before the next iteration checks.
	/// </summary>
	void OnLevelWasLoaded(int level)
	{
		if (level > 0)
        {
            Clear();

            List<string> newList = new List<string>(Services.SaveLoad.CurrentProfile.ToolNames);
			
			foreach (string name in newList)
            {
				if (!_toolNames.Contains(name))
                	AddTool(name);
            }
        }
	}

	/// <summary>
	/// Rotates one step left: the first tool goes to the end and takes the last tool's old origin,
	/// and the others move down and are re-placed by index. With 4 slots, A B C D E becomes B C D E
	/// A, with E in slot 3 and A parked. Nothing happens when tools are fewer than slots.
	/// </summary>
	public void ScrollRight(GameObject sender, EventArgs e)
	{
       
        if(_toolList.Count < _slots.Length)
            return;
        
        CoreTool firstTool = _toolList[0];
        firstTool.localOrigin = _toolList[_toolList.Count - 1].localOrigin;
       
        // сдвиг влево
        for(int i = 0; i < _toolList.Count - 1; i++)
        {
            _toolList[i] = _toolList[i + 1];
            if (i < _nSlots)
                _toolList[i].localOrigin = _slots[i];
            else
                _toolList[i].localOrigin = new Vector3(0, -colliderSize.y * 2, -10);
        }
       
        _toolList[_toolList.Count - 1] = firstTool;
	}
    
    /// <summary>
    /// Leaves the last visible slot empty and free for an incoming tool. The tools are rebuilt from
    /// _toolNames, which fills the slots in order, then rotated left resLength + 1 times, with only
    /// indices below _nSlots - 1 placed. With 4 slots and A B C D E, two rotations give C D E A B:
    /// C, D and E fill slots 0 to 2, and slot 3 is marked free.
    /// </summary>
    public void ScrollLeftTest()
	{
		int resLength = _toolList.Count - _nSlots;
		if(resLength < 0)
			return;

		Services.SaveLoad.CurrentProfile.ToolNames = new List<string>(_toolNames);
		Clear();

		List<string> newList = new List<string>(Services.SaveLoad.CurrentProfile.ToolNames);
			
		foreach (string name in newList)
		{
			if (!_toolNames.Contains(name))
				AddTool(name);
		}
		
		for (int i = 0; i <= resLength; ++i)
		{
	        CoreTool firstTool = _toolList[0];
	        firstTool.localOrigin = new Vector2(0, -colliderSize.y * 2);
	        for(int j = 0; j < _toolList.Count - 1; ++j)
	        {
	            _toolList[j] = _toolList[j + 1];
	            
				if (j < _nSlots - 1)
	                _toolList[j].localOrigin = _slots[j];
	            else
	                _toolList[j].localOrigin = new Vector3(0, -colliderSize.y * 2, -10);
	        }
	       
	        _toolList[_toolList.Count - 1] = firstTool;
		}
		
		_slots[_nSlots - 1].w = 0;
	}

	/// <summary>
	/// Mirror of ScrollRight: the last tool moves to the front and takes slot 0's origin. With 4
	/// slots, A B C D E becomes E A B C D, and D is parked.
	/// </summary>
	public void ScrollLeft(GameObject sender, EventArgs e)
    {
        if(_toolList.Count < _slots.Length)
            return;
        
        CoreTool lastTool = _toolList[_toolList.Count - 1];
        lastTool.localOrigin = _toolList[0].localOrigin;
       
        // сдвиг вправо
        for(int i = _toolList.Count - 1; i > 0; i--)
        {
            _toolList[i] = _toolList[i - 1];
            if (i < _nSlots)
                _toolList[i].localOrigin = _slots[i];
            else
                _toolList[i].localOrigin = new Vector3(0, -colliderSize.y * 2, -10);
        }
       
        _toolList[0] = lastTool;
    }

	/// <summary>
	/// Teleports go into the row, then adds a fresh copy made from ToolPrefabList by go's name. The
	/// caller's go is then unparented and shown or hidden by disableObject, so an original hidden
	/// for a substitute comes back unless disableObject is set.
	/// </summary>
	public IEnumerator AddTool(GameObject go, GameObject substitution, GameObject emitterPrefab, string message, bool disableObject)
	{
		yield return StartCoroutine(ToolTeleport(go, substitution, emitterPrefab, message));
		
		go.transform.parent = null;
        AddTool(go.name);
		if (go.renderer != null)
			go.renderer.enabled = !disableObject;
		go.SetActiveRecursively(!disableObject);
	}
	
    /// <summary>
    /// Frees the last slot, flies a prefab copy to it, then adds the real tool, which claims that
    /// free slot. Once the row is full, everything is rebuilt from _toolNames in order, so the
    /// newest tool, being last, is parked when tools outnumber slots.
    /// </summary>
    public IEnumerator AddTool(GameObject toolPrefab, GameObject emitterPrefab, Vector3 initPosition, string messageID)
    {
		ScrollLeftTest();
        yield return StartCoroutine(TakenToolFlight(toolPrefab, emitterPrefab, initPosition, messageID));
        
        AddTool(toolPrefab.name);

		if (_toolList.Count - _nSlots >= 0)
		{
			Services.SaveLoad.CurrentProfile.ToolNames = new List<string>(_toolNames);
			Clear();
			
			List<string> toolList = new List<string>(Services.SaveLoad.CurrentProfile.ToolNames);
	
			foreach (string tool in toolList)
	        {
	            if (!_toolNames.Contains(tool))
	                AddTool(tool);
	        }
		}
    }

	public IEnumerator TakenToolFlight(GameObject toolPrefab, GameObject emitterPrefab, Vector3 initPosition, string messageID)
	{
		// Cleared only at the end of the coroutine, so ESC stays blocked through the click wait
		// too.
		FsmVariables.GlobalVariables.GetFsmBool("00Sys_isESCBlocked").Value = true;
        // This copy exists only for the animation; it is destroyed at the end, and the caller adds
        // the real tool by name.
        GameObject tool = Instantiate(toolPrefab) as GameObject;
        tool.name = toolPrefab.name;
        
        initPosition.z = -90;
        tool.transform.position = initPosition;
        Tool toolCom = tool.GetComponent<Tool>();
		toolCom.enabled = false;
        tool.collider.enabled = false;
        
        GameObject blocker = new GameObject("fs");
        BoxCollider blockerCollider = blocker.AddComponent<BoxCollider>();
        blockerCollider.size = new Vector3(3000, 2000, 0);
        blocker.transform.position = Vector3.forward * -70;
        blocker.layer = LayerMask.NameToLayer("HUD");

        Services.HUD.TabInventory.gameObject.SetActiveRecursively(true);
        Services.HUD.TabList.RemoveHiddenLabels();
        _toolIsFlying = true;
        _hudPanel.BringIn();
		
		Vector2 itemSize = tool.GetComponent<BoxCollider>().size;
		
		// Uniform shrink-to-fit: an axis gets slot/item only when the item is larger, then both
		// axes take the smaller ratio, so items never grow. Example: an item of 100 by 40 in a 50
		// by 50 slot gives 0.5 and 1, so both become 0.5.
		Vector3 scaleFactor = Vector3.one;
        if (itemSize.x > _slotSize.x)
			scaleFactor.x = _slotSize.x / itemSize.x;
		if (itemSize.y > _slotSize.y)
			scaleFactor.y = _slotSize.y / itemSize.y;
		
		if (scaleFactor.x < scaleFactor.y)
			scaleFactor.y = scaleFactor.x;
		else
			scaleFactor.x = scaleFactor.y;
		
        Vector3 pos = transform.position;
        Vector3 finalPos = Vector3.zero;
        // Targets the first free slot in world x, at fixed y -700 and z -90; with no free slot the
        // target stays at the world origin.
        foreach (Vector4 slot in _slots)
        {
            if (slot.w == 0)
            {
                finalPos.x = pos.x + slot.x;
                finalPos.y = -700;
				finalPos.z = -90;
                break;
            }
        }


        Vector3[] path = new Vector3[] {new Vector3(8, 69, -90), finalPos};
		
		iTween.ScaleTo(tool, iTween.Hash("scale", scaleFactor, "time", 1f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(tool, iTween.Hash("path", path, "time", 1f, "movetopath", true, "easetype", iTween.EaseType.linear));
		
        // A message stops the flight halfway until a left click dismisses the window; messageID
        // must parse as an integer.
        if (!string.IsNullOrEmpty(messageID))
        {
			string message = Services.Localizator.GetString(int.Parse(messageID));
			
			
			yield return new WaitForSeconds(0.5f);
			tool.transform.localScale = Vector3.one;
			iTween.Pause(tool);
			if (tool.transform.position != Vector3.zero)
			tool.transform.position = path[0];
			
			GameObject emitter = null;
			
			if (emitterPrefab != null)
			{
				emitter = Instantiate(emitterPrefab) as GameObject;
				emitter.transform.parent = tool.transform;
				emitter.transform.localPosition = Vector3.forward * 10;
				int layer = tool.layer;
				foreach (Transform child in emitter.transform)
				{
					child.gameObject.layer = layer;
				}
			}
			
			StartCoroutine(PlaySound.PlayTestSound("menusnd_12"));
			GameObject window = Instantiate(_newToolWindowPrefab) as GameObject;
			window.transform.FindChild("ItemName").GetComponent<TextMesh>().text = message;

			ParticleEmitter[] emitters = tool.GetComponentsInChildren<ParticleEmitter>();
			foreach (ParticleEmitter emm in emitters)
				emm.gameObject.active = false;
			
			// Polled once per frame, so this waits until a left button press begins.
			while (!Input.GetMouseButtonDown(0))
				yield return null;
			
			foreach (ParticleEmitter emm in emitters)
				emm.gameObject.active = true;
			Destroy(window);
			iTween.Resume(tool);
        }

		while (tool != null && iTween.Count(tool) > 0)
        	yield return null;

        _toolIsFlying = false;
        if (tool != null)
            tool.collider.enabled = true;
        try
        {
            Destroy(blocker);
        }
        catch (Exception){};
        try
        {
            Destroy(tool);
        }
        catch (Exception){};
        
        _hudPanel.BringOut(2f);
		FsmVariables.GlobalVariables.GetFsmBool("00Sys_isESCBlocked").Value = false;
		StartCoroutine(PlaySound.PlayTestSound("menusnd_09"));
	}
    
	/// <summary>
	/// Flies an existing object, or a Tool-less clone of substitution standing in for it, into the
	/// row. Unlike TakenToolFlight, the path starts at the world origin, a Tool flies to its own
	/// localOrigin, and the object is parented under the inventory at the end; a clone is destroyed
	/// instead.
	/// </summary>
	public IEnumerator ToolTeleport(GameObject go, GameObject substitution, GameObject emitterPrefab, string message)
    {
        // Unparenting first means the clone gets no parent and copies go's world position as its
        // local position.
        go.transform.parent = null;
        go.collider.enabled = false;
		
		if (substitution)
		{
			GameObject sub = Instantiate(substitution) as GameObject;
	        sub.name = substitution.name;
			sub.transform.parent = go.transform.parent;
			sub.transform.localPosition = go.transform.localPosition;
			Destroy(sub.GetComponent<Tool>());
			// From here the local go is the clone; the caller still holds the hidden original.
			go.SetActiveRecursively(false);

			go = sub;
		}
		
		
		GameObject blocker = new GameObject("fs");
        blocker.layer = LayerMask.NameToLayer("HUD");
        BoxCollider blockerCollider = blocker.AddComponent<BoxCollider>();
        blockerCollider.size = new Vector3(3000, 2000, 0);
        blocker.transform.position = Vector3.forward * -70;

        Services.HUD.TabInventory.gameObject.SetActive(true);
        Services.HUD.TabList.RemoveHiddenLabels();
        _toolIsFlying = true;
        _hudPanel.BringIn();

        go.transform.parent = null;
        go.layer = LayerMask.NameToLayer("HUD");
		
		Vector2 itemSize = go.GetComponent<BoxCollider>().size;
		
		Vector3 scaleFactor = Vector3.one;
        if (itemSize.x > _slotSize.x)
			scaleFactor.x = _slotSize.x / itemSize.x;
		if (itemSize.y > _slotSize.y)
			scaleFactor.y = _slotSize.y / itemSize.y;
		
		if (scaleFactor.x < scaleFactor.y)
			scaleFactor.y = scaleFactor.x;
		else
			scaleFactor.x = scaleFactor.y;
		
        Vector3 pos = transform.position;
        Vector3 finalPos = Vector3.zero;
		// A Tool without a matching entry still flies to its localOrigin; other objects take the
		// first free slot, with z left at 0.
		Tool tool = go.GetComponent<Tool>();
		if (tool == null)
		{
	        foreach (Vector4 slot in _slots)
	        {
	            if (slot.w == 0)
	            {
	                finalPos.x = pos.x + slot.x;
	                finalPos.y = -700;
	                break;
	            }
	        }
		}
		else
		{			
			finalPos = tool.localOrigin + transform.position;
			finalPos.y=-700;
		}

        Vector3[] path = new Vector3[] {Vector3.zero, finalPos};
		
		iTween.ScaleTo(go, iTween.Hash("scale", scaleFactor, "time", 1f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(go, iTween.Hash("path", path, "time", 1f, "movetopath", true, "easetype", iTween.EaseType.linear));
		
        if (!string.IsNullOrEmpty(message))
        {
            yield return new WaitForSeconds(0.5f);
			iTween.Pause(go);
            
			GameObject emitter = null;
			
			if (emitterPrefab)
			{
				emitter = Instantiate(emitterPrefab) as GameObject;
				emitter.transform.parent = go.transform;
				emitter.transform.localPosition = Vector3.forward;
				int layer = go.layer;
				foreach (Transform child in emitter.transform)
				{
					child.gameObject.layer = layer;
				}
			}

			GameObject window = Instantiate(_newToolWindowPrefab) as GameObject;
			window.GetComponentInChildren<SpriteText>().Text = message;
			
			ParticleEmitter[] emitters = go.GetComponentsInChildren<ParticleEmitter>();
			foreach (ParticleEmitter emm in emitters)
				emm.gameObject.active = false;
			
			while (!Input.GetMouseButtonDown(0))
				yield return null;
			
			foreach (ParticleEmitter emm in emitters)
				emm.gameObject.active = true;
			
            Destroy(window);
            iTween.Resume(go);
        }

		while (go != null && iTween.Count(go) > 0)
        	yield return null;

        _toolIsFlying = false;
        Destroy(blocker);
		if (go != null)
		{
	        go.transform.parent = transform;
			if (substitution)
			{
				Destroy(go);
			}
		}

        _hudPanel.BringOut(2f);
        
        if (go != null)
            go.collider.enabled = true;
		StartCoroutine(PlaySound.PlayTestSound("menusnd_09"));
    }
    
    /// <summary>
    /// Records the name even when the tool is already listed, so repeated calls duplicate it only
    /// in _toolNames. The component stays disabled while it is set up.
    /// </summary>
    public void AddTool(Tool tool)
    {
    	_toolNames.Add(tool.name);
        // обязательно давать такое имя, какое есть у префаба
        tool.enabled = false;
        tool.gameObject.layer = LayerMask.NameToLayer("HUD");
        tool.inventory = this;
        
        if(!_toolList.Contains(tool))
            _toolList.Add(tool);
        
        tool.transform.parent = transform;
        if(!gameObject.active) tool.transform.Deactivate();
        
        int i = 0;
        // Setting w to 1 claims the first free slot; with none free, i ends at _nSlots and the
        // tool is parked at z -10.
        for(; i < _nSlots; i++)
        {
            if(_slots[i].w == 0)
            {
                _slots[i].w = 1;
                break;
            }
        
        }
        if(i < _nSlots)
            tool.localOrigin = _slots[i];
        else
            tool.localOrigin = new Vector3(0, -colliderSize.y * 2, -10);


        BoxCollider bx = tool.GetComponent<BoxCollider>();

        Vector2 itemSize = bx.size;
        
        Vector3 scaleFactor = Vector3.one;
        if (itemSize.x > _slotSize.x)
            scaleFactor.x = _slotSize.x / itemSize.x;
        if (itemSize.y > _slotSize.y)
            scaleFactor.y = _slotSize.y / itemSize.y;
        
        if (scaleFactor.x < scaleFactor.y)
            scaleFactor.y = scaleFactor.x;
        else
            scaleFactor.x = scaleFactor.y;
        
        tool.transform.localPosition = tool.localOrigin;
        tool.transform.localScale = scaleFactor;

        // Enlarges the collider by the inverse scale so it covers exactly one slot once scaled.
        // Example: scale 0.5 and a 50 by 50 slot give 100 by 100 locally, 50 by 50 in the world; z
        // size becomes 0.
        bx.size = new Vector3(_slotSize.x / scaleFactor.x, _slotSize.y / scaleFactor.y);
        tool.enabled = true;
    }
    
    /// <summary>
    /// Returns null and adds nothing when no prefab has exactly this name. The clone takes the
    /// prefab's name instead of Unity's "(Clone)" suffix, so saved names match on reload.
    /// </summary>
    public Tool AddTool(string toolName)
    {
        GameObject toolPrefab = ToolPrefabList.Find((GameObject tool) => tool.name == toolName);
        Tool newTool = null;

		if (toolPrefab != null)
        {
                GameObject newToolObject = Instantiate(toolPrefab) as GameObject;
                newToolObject.name = toolPrefab.name;
                newTool = newToolObject.GetComponent<Tool>();
                AddTool(newTool);
        }
        return newTool;
    }
    
    public void RemoveTool(string toolName, bool destroy)
    {
        // Removes only the first tool with this exact name, and does nothing when there is none.
        CoreTool tool = _toolList.Find((CoreTool t) => t.name == toolName);
        
        if(tool != null)
        {
            RemoveTool(tool, destroy, true);
        }
    }

    public void RemoveTool(CoreTool tool, bool destroy, bool changeCursorOnExit)
    {
		if (tool != null)
		{
        	_toolNames.Remove(tool.name);
		}
		if (changeCursorOnExit && Services.Cursor.Icon == CursorIcon.Hand)
            Services.Cursor.Icon = CursorIcon.Arrow;
        // Matching is by reference; a tool not in the list still loses its name and may be
        // destroyed, but the layout stays unchanged.
        int removedIndex = _toolList.FindIndex((CoreTool i) => i == tool);

        // The tool is taken out of the list, parked or not. Later tools each shift down one slot,
        // and the slot just past the new list end, if any, is marked free.
        if (removedIndex > -1)
        {
            _toolList.Remove(tool);
            
            int i = removedIndex;
            for (; i < _toolList.Count; i++)
            {
                if(i < _nSlots)
                    _toolList[i].localOrigin = _slots[i];
                else
                    _toolList[i].localOrigin = new Vector3(0, -colliderSize.y * 2, -10);
            }

            if(i > -1 && i < _nSlots)
                _slots[i].w = 0;
        }
        
        if (destroy && tool != null)
		{
			Destroy(tool.gameObject);
		}

    }
	
	/// <summary>
	/// Matches the exact runtime type, so a subclass instance of T is not returned.
	/// </summary>
	public T GetTool<T>(string toolName) where T : CoreTool
	{
		foreach (CoreTool tool in _toolList)
		{
			if (tool.name == toolName && tool.GetType() == typeof(T))
			{
				return (T)tool;			
			}
		}
		return null;
	}
	
	/// <summary>
	/// Substring match; the array grows by one per hit and is empty when nothing matches.
	/// </summary>
	public Tool[] GetTools(string toolName)
	{
		Tool[] toolList = new Tool[0];
		int count = 0;
		foreach (Tool tool in _toolList)
		{
			if (tool.name.Contains(toolName))
			{
				Array.Resize(ref toolList, count+1);
				toolList[count++] = tool;
			}
		}
		return toolList;
	}
    
	/// <summary>
	/// Searches the child hierarchy rather than _toolList, so any CoreTool parented here counts,
	/// and inactive children are skipped by Unity's default.
	/// </summary>
	public bool HasTool(string toolName)
	{
		CoreTool[] tools = transform.GetComponentsInChildren<CoreTool>();
		foreach(CoreTool tool in tools)
		{
			if (tool.name == toolName)
				return true;
		}
		return false;
	}

    /// <summary>
    /// Rebuilds the slots exactly as Awake does, which marks every slot free. Entries that Unity
    /// reports as null because they are already destroyed are skipped.
    /// </summary>
    public void Clear()
    {
        // костыль для Item
        foreach (CoreTool tool in _toolList.Where(t => t != null))
        {
            Destroy(tool.gameObject);
        }
        _toolList.Clear();
		_toolNames.Clear();
        Debug.Log("inv clear");

        _nSlots = (int)(_colliderSize.x / _slotSize.x);

        float padding = (int)(_colliderSize.x % _slotSize.x) / _nSlots;
        float halfPadding = padding / 2;
        _slots = new Vector4[_nSlots];

        if (_slotSize.y > _colliderSize.y)
            _slotSize.y = _colliderSize.y;

        for (int i = 0; i < _nSlots; i++)
        {
            Vector3 slot = new Vector3()
            {
                x = halfPadding + i * padding + _slotSize.x / 2 + i * _slotSize.x - _colliderSize.x / 2 + _offset.x,
                y = _offset.y,
                z = _offset.z
            };
            _slots[i] = slot;
        }
    }

    /// <summary>
    /// True disables the collider of every active Tool under the inventory and false enables it;
    /// each such tool needs a Collider.
    /// </summary>
    public void FreezeToolsInv(bool val)
    {
        Tool[] items = transform.GetComponentsInChildren<Tool>();
        foreach (Tool item in items)
        {
            Collider itemCollider = item.gameObject.GetComponent<Collider>();
            itemCollider.enabled = !val;
        }
    }
    
}
