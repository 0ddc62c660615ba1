/*
 * Holds an editable StringID label. When OnAwake runs, it records the transform's parent at that
 * moment and exposes it read-only as originalParent.
 */
using UnityEngine;
using System.Collections;
using System;

[RequireComponent (typeof(BoxCollider))]
public class PotentialItem : Serializable
{
    
    #region Fields
    [SerializeField]
    protected StringID _textLabelID;
    private Transform _originalParent;
    #endregion
    
    #region Properties
    public StringID textLabelID
    {
        get
        {
            return _textLabelID;
        }
        set
        {
            _textLabelID = value;
        }
    }
    
    public Transform originalParent
    {
        get
        {
            return _originalParent;
        }
    }
    #endregion
    
    #region Methods
	protected override void OnAwake(Hashtable sdm)
	{
    	_originalParent = transform.parent;
	}
    #endregion
}
