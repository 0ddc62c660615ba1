/**
 * CoreTool
 * Base class of tool (pickable/consumable)
 */

using UnityEngine;
using System.Collections;

/// <summary>
/// A scene object that an Inventory can hold, ranked against other tools by a slot priority and
/// able to show a localized text label. OnStart saves the starting local position as the local
/// origin and switches off gravity on the rigidbody, and setting localOrigin later moves the
/// transform at once. ComparePriority suits sorting, with positive priorities ascending and any
/// priority of zero or below placed after them. ShowLabel creates a label under the tool and
/// HideLabel destroys only the most recently created one.
/// </summary>
public class CoreTool : Serializable
{
	/**
	 * instance fields
	 */
	
	[SerializeField]
	protected int _slotPriority;
	
	[SerializeField]
	protected int _textLabelId;
	[SerializeField]
	protected GameObject _labelPrefab;
	[SerializeField]
	protected Vector2 _textLabelOffset = Vector2.zero;
	
	protected Vector3 _localOrigin;
	protected GameObject _textLabel;
	
	protected Inventory _inventory;
	
	
	
	/**
	 * class accessors
	 */
	 
	
	// Slot priority
	public int slotPriority 
	{
		get
		{
			return _slotPriority;
		}
		set
		{
			_slotPriority = value;
		}
	}
	
	// Text label ID
	public int textLabelId
	{
		get
		{
			return _textLabelId;
		}

        set
        {
            _textLabelId = value;
        }
    }
	
	// Local origin
	public Vector3 localOrigin
	{
		get
		{
			return _localOrigin;
		}
		
		set
		{
			_localOrigin = value;
			transform.localPosition = value;
		}
	}
	
	public Inventory inventory
	{
		get
		{
			return _inventory;
		}
		
		set
		{
			_inventory = value;
		}
	}
	
	
	
	/**
	 * class methods
	 */
	 
	 
	protected override void OnStart (System.Collections.Hashtable sdm)
	{
		_localOrigin = transform.localPosition;
		
		// Keep tool still in zero gravity environment.
		rigidbody.useGravity = false;
	}
	
	/// <summary>
	/// Example: priorities 3, 0, 1 and -2 sort as 1, 3, then 0 and -2 in either order.
	/// </summary>
	public static int ComparePriority (CoreTool tool1, CoreTool tool2)
	{
		// One with priority <= 0 always stay last; two such are equal.
		if (tool1._slotPriority <= 0) 
			return tool2._slotPriority <= 0 ? 0 : 1;
		else if (tool2._slotPriority <= 0) 
			return -1;
		
		return tool1._slotPriority.CompareTo(tool2._slotPriority);
	}
	
	protected void ShowLabel ()
	{
		_textLabel =  (GameObject) Instantiate(_labelPrefab);
		_textLabel.transform.parent = transform;
		// Subtracts rather than scales, so a prefab of scale (1, 1, 1) ends at (0.2, 0.2, 1).
		_textLabel.transform.localScale -= new Vector3(0.8f, 0.8f, 0f);
		_textLabel.renderer.material.color = Inventory.textLabelColor;
		
		Vector2 textLabelPos = Vector2.zero; 
		// A zero offset counts as unset: the label goes below by collider height, so a height of
		// 50 gives y = -32.
		if (_textLabelOffset == Vector2.zero) {
			textLabelPos.y = (-1 * GetComponent<BoxCollider>().size.y) + 18;
		} else {
			textLabelPos = _textLabelOffset;
		}
		
		_textLabel.transform.localPosition = textLabelPos;
		
		TextMesh textLabel = _textLabel.GetComponent<TextMesh>();
		textLabel.text = Services.Localizator.GetString(textLabelId);
	}
	
	// Hide text label
	protected void HideLabel ()
	{
		if (_textLabel != null) {
			Destroy(_textLabel);
		}
	}
}
