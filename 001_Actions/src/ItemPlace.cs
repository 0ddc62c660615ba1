/*
 * Remembers the last colliding object whose name is in _items, and on a click applies it: it may
 * destroy the object, fires onItemApplied, then runs _action when _actionObject is set. Any
 * collision exit clears the remembered name, even for an object not in the list, while
 * _currentItem keeps its last reference. Only the name decides whether a click applies.
 */
using UnityEngine;
using System;

[RequireComponent (typeof(BoxColliderGear))]
public class ItemPlace: MonoBehaviour
{
    [SerializeField]
    private string[] _items;
    [SerializeField]
    private IGameAction _action;
    [SerializeField]
    private MyParams _actionObject;
    private GameObject _currentItem;
    [SerializeField]
    private bool _destroyItem=true;
     
    public event Handler onItemApplied;
    private string _currentItemName = string.Empty;

	void Awake ()
    {
    
	}

    void OnCollisionEnter(Collision collision)
    {
        foreach ( string s in _items)
        {
            if (s == collision.gameObject.name)
            {
                _currentItemName = collision.gameObject.name;
                _currentItem = collision.gameObject;
            }
        }
    }

    void OnCollisionExit(Collision collision)
    {
        _currentItemName = string.Empty;
    }
    
    void OnMouseDown()
    {
        if ( _currentItemName != string.Empty)
        {
            if (_destroyItem)
            {
                Destroy(_currentItem);
                // A destroyed item sends no collision exit, so its name is cleared here.
                _currentItemName = string.Empty;
            }
            onItemApplied.Fire(gameObject, EventArgs.Empty);
            if (_actionObject != null)
                _action.Do(_actionObject);
        }
    }
}
