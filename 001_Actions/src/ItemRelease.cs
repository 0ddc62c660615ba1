/*
 * Clickable area. When _takenObjectRelsease is set and a held inventory object has an FSM, it
 * calls OnRightMouseDown on the first UseObject action in that FSM's active state. Otherwise, if a
 * tool is taken, it starts the tool's release with a 0.1-second delay.
 */
using Actions;
using HutongGames.PlayMaker;
using UnityEngine;

public class ItemRelease : MonoBehaviour
{
	[SerializeField]
	private bool _takenObjectRelsease;

	// Use this for initialization
	void Start ()
	{	
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

    void OnMouseDown()
    {
        if (Services.HUD.TabInventory.TakenObject != null && Services.HUD.TabInventory.TakenObjectFsm != null && _takenObjectRelsease == true)
        {
            FsmStateAction[] actions = Services.HUD.TabInventory.TakenObjectFsm.ActiveState.Actions;

            foreach(FsmStateAction a in actions)
            {
                if(a.GetType().Name == "UseObject")
                {
					((UseObject)a).OnRightMouseDown();
					break;
                }
            }
        }
        else if (Services.HUD.TabInventory.TakenTool != null)
        {
            StartCoroutine(Inventory.takenTool.Release(.1f, false));
        }
    }
}
