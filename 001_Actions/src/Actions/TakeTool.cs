using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

namespace Actions {
	[ActionCategory("GameLogic")]
	[Tooltip("Animated object flight with subsequent addition to inventory.")]
	public class TakeTool : FsmStateAction
	{	
		[RequiredField]
		[Tooltip("Substitute scene object with instance of this one.")]
		public FsmGameObject toolPrefab;
		
		[RequiredField]
		[Tooltip("Tail particles emitter.")]
		public FsmGameObject tailEmitterPrefab;
		
		[RequiredField]
		public FsmBool waitForFinish;

		public FsmVector3 initPosition;


		public override void Reset()
		{
			tailEmitterPrefab = (GameObject)UnityEngine.Resources.Load("Prefabs/Emitters/take_tool_tail");
			initPosition = Vector3.zero;
		}

		// Code that runs on entering the state.
		public override void OnEnter()
		{
			// Records the tool's name in the player's item list before anything else, even when
			// the hand is still holding something.
			HintsUtil.AddKeyToPlayerItemList(toolPrefab.Value.name);
			// release attached object if any
			if (Services.HUD.TabInventory.TakenTool != null)
			{
				// Whatever is currently held is put back before the new tool is added, so the hand
				// never holds two things.
				Tool tool = Services.HUD.TabInventory.TakenTool.GetComponent<Tool>();
				if (tool != null)
				{
					tool.ReturnToInventory();
				}
			}
			else if (Services.HUD.TabInventory.TakenObject != null && Services.HUD.TabInventory.TakenObjectFsm != null) // or object consists of two parts (used when using the tool)
			{
				FsmStateAction[] actions = Services.HUD.TabInventory.TakenObjectFsm.ActiveState.Actions;
				foreach (FsmStateAction action in actions)
				{
					// Matches the action by type name and drops the held object through its
					// right-click handler, the same path as a manual release.
					if (action.GetType().Name == "UseObject")
					{
						((UseObject)action).OnRightMouseDown();
						break;
					}
				}
			}
			
			// set cursor to default if object is an interactive
			Interactive interactive = Owner.GetComponent<Interactive>();
			// The cursor is reset to the arrow only when the owner is an Interactive.
			if (interactive) Services.Cursor.Icon = CursorIcon.Arrow;

			// Zero means "unset": the flight then starts at the owner, so a real start point
			// exactly at the origin cannot be given.
			if (initPosition.Value == Vector3.zero)
			{
				initPosition.Value = Owner.transform.position;
			}
			
			Tool newTool = toolPrefab.Value.GetComponent<Tool>();
			// The tool's label id is passed as text.
			Services.HUD.TabInventory.AddTool(toolPrefab.Value, null, initPosition.Value, newTool.textLabelId.ToString());
			// The sound coroutine runs on the owner's PlayMakerFSM, so it stops if that object is
			// destroyed or disabled.
			Owner.GetComponent<PlayMakerFSM>().StartCoroutine(PlaySound.PlayTestSound(newTool.TakeSound()));
			// wait for end of animation (if selected)
			if (! waitForFinish.Value)
				this.Finish();
		}

		// Code that runs every frame.
		public override void OnUpdate()
		{
			// Only runs while waiting was requested; the action ends once the inventory reports
			// the flight is over.
			if (!Services.HUD.TabInventory.ToolIsFlying) {
				this.Finish();
			}
		}
	}
}
