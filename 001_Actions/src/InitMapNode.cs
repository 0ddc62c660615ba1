/*
 * Map node that, on Start, finds its child sprites named Close, Done, Action and Here, then shows
 * only those that fit its location's state. The location number is read from characters 1–2 of the
 * object's name (a node named "x07" gives 7), and MapUtils.GetLocState supplies the state.
 */
using System;
using UnityEngine;

public class InitMapNode : MonoBehaviour
{
    exSprite _close;
    exSprite _done;
    exSprite _action;
    exSprite _here;


	void Start()
	{
		Init();
	}

    void Init()
    {
        exSprite[] sprites = gameObject.GetComponentsInChildren<exSprite>();
        foreach(exSprite item in sprites)
        {
            // SetState uses these fields without null checks, so the node needs children with all
            // four names.
            if (item.name.Equals("Close")) _close = item;
            else if (item.name.Equals("Done")) _done = item;
            else if (item.name.Equals("Action")) _action = item;
            else if (item.name.Equals("Here")) _here = item;
        }
        SetState();
    }

    void SetState()
    {
        int state = MapUtils.GetLocState(int.Parse(gameObject.name.Substring(1,2)));
        // State 0: only Close stays enabled and the collider is off, so the node cannot be
        // clicked.
        if(state == 0)
        {
            _done.enabled = false;
            _action.enabled = false;
            _here.transform.Deactivate();
            gameObject.GetComponent<BoxCollider>().enabled = false;
        }
        else
            if(state == 1)
            {
                // State 1: every marker is off but the collider stays on, so the node remains
                // clickable.
                _done.enabled = false;
                _close.enabled = false;
                _action.enabled = false;
                _here.transform.Deactivate();
            }
            else 
                if(state == 3)
            {
                // State 3: Action stays on, and the node is clickable only if the saved list entry
                // is non-zero.
                _close.enabled = false;
                _done.enabled = false;
                _here.transform.Deactivate();
                if(MapUtils.PlayerLocStateList[int.Parse(gameObject.name.Substring(1, 2))] == 0)
                {
                    gameObject.GetComponent<BoxCollider>().enabled = false;
                }
            }
        else
        {
            // Any other state, such as 2 or 4, keeps only Here and disables clicks.
            _done.enabled = false;
            _action.enabled = false;
            _close.enabled = false;
            gameObject.GetComponent<BoxCollider>().enabled = false;
        }
    }
}
