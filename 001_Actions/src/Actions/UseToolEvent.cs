/*
 * Handles clicks like UseTool, but a successful use sends the event at the matched prefab's
 * position in firesEvents. The position counts toolPrefabs entries from zero up to the first one
 * whose name matches the held item and whose click lands on the target. A mismatch or an
 * empty-cursor click sends no event, so the state keeps waiting. FinishAction records no HintsUtil
 * keys.
 */
using System;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

namespace Actions {
	[ActionCategory("GameLogic")]
	[Tooltip("Wait for tool usage on owner object and send event.")]
	public class UseToolEvent : FsmStateAction
	{
		[RequiredField]
		public FsmOwnerDefault gameObject;

		[RequiredField]
		[Tooltip("List of suitable tools.")]
		public FsmGameObject[] toolPrefabs;
		
		public OnFinish onFinish;
		
		// event to send according list of tools
		public FsmEvent[] firesEvents;

		private GameObject _gameObject;
		/// <summary>
		/// Message for an empty-cursor click on the owner; Reset sets it to 0.
		/// </summary>
		public int _messageId;

		public enum OnFinish { Destroy, Drop, Nothing }

		public override void Reset()
		{
			_messageId = 0;
		}

		public override void OnEnter()
		{
			_gameObject = Fsm.GetOwnerDefaultTarget(gameObject);
		}

		// Code that runs every frame.
		public override void OnUpdate()
		{
			// Example: toolPrefabs [saw, axe] with axe held. Saw fails the name test, eventIndex
			// becomes 1, and a hit on the target sends firesEvents[1].
			int eventIndex = 0;
			if (Input.GetMouseButtonDown(0)) {
				if (Owner.renderer == null || Owner.renderer.isVisible || Owner.layer == LayerMask.NameToLayer("HUD")) {
					Tool tool = Services.HUD.TabInventory.TakenTool;
					GameObject item = Services.HUD.TabInventory.TakenObject;

					if(tool) {
						foreach (FsmGameObject toolPrefab in toolPrefabs) {
							// If two entries share a name, the first one's index wins, since both
							// would see the same hits.
							if (DoHit(toolPrefab.Value.name, tool.name, eventIndex)) {
								return;
							}
							eventIndex++;							
						}
						
						// Shows message 614 and releases the held item only when the owner itself
						// was clicked.
						ShowWrongToolMessage();
					} else if (item) {
						eventIndex = 0;
						foreach (FsmGameObject toolPrefab in toolPrefabs) {
							if (DoHit(toolPrefab.Value.name, item.name, eventIndex)) {
								return;
							}
							eventIndex++;
						}
						
						ShowWrongToolMessage();
					}
					else {		// Click with empty cursor, потому что бутафория
						Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
						RaycastHit hit;
						Physics.Raycast(ray, out hit);
						if (hit.collider != null) {
							if (hit.collider.name == Owner.name) {
								Services.HUD.ShowMessageNew(_messageId);
							}
						}
					}
				}
			}

			//сheat
			if (Input.GetKeyUp(KeyCode.F6))
				if (HintsUtil.CheatFlag)
					foreach (FsmGameObject toolPrefab in toolPrefabs)
					{
						string nameTool = toolPrefab.Value.name;
						if (!Services.HUD.TabInventory.HighLightTools(new List<string> {nameTool}) )
						{
							Services.HUD.TabInventory.AddTool(nameTool);
							Services.HUD.TabInventory.HighLightTools(new List<string> { nameTool });
						}
					}
		}

		private bool DoHit(string toolName, string takenToolName, int eventIndex) {
			if (toolName == takenToolName) {		// use the right tool
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit[] hits = Physics.RaycastAll(ray);
				
				foreach (RaycastHit hit in hits) {
					if (hit.collider != null && hit.collider.name == _gameObject.name) { // on object
						FinishAction(eventIndex);
						return true;
					}	
				} // end foreach
			}

			return false;
		} // end func
		
		private void ShowWrongToolMessage(){

			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			Physics.Raycast(ray, out hit);
			if (hit.collider != null && hit.collider.name == Owner.name) {
				Services.HUD.ShowMessageNew(614);
				
				// release tool
				if (Services.HUD.TabInventory.TakenTool != null) {
					Services.HUD.TabInventory.ReleaseTakenTool();
				}
				// release object
				if (Services.HUD.TabInventory.TakenObject != null && Services.HUD.TabInventory.TakenObjectFsm != null) {
					FsmStateAction[] actions = Services.HUD.TabInventory.TakenObjectFsm.ActiveState.Actions;
					foreach (FsmStateAction action in actions)
					{
						if (action.GetType().Name == "UseObject")
						{
							((UseObject) action).OnRightMouseDown();
							break;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// The held item is handled before the event is chosen, so the event's target state sees
		/// the inventory already updated.
		/// </summary>
		private void FinishAction(int eventIndex){
			if (Services.HUD.TabInventory.TakenTool != null) {
				switch(onFinish){
				case OnFinish.Destroy:
					Services.HUD.TabInventory.RemoveTool(Services.HUD.TabInventory.TakenTool, true, true);
					break;
				case OnFinish.Drop:
					Services.HUD.TabInventory.ReleaseTakenTool();
					break;
				case OnFinish.Nothing:
					Services.HUD.TabInventory.TakenObject = null;
					break;
				}
			}
			
			// With a tool held and Nothing, TakenObject was just cleared and this is skipped. With
			// only an object held, Nothing has no case here and leaves TakenObject set.
			if (Services.HUD.TabInventory.TakenObject != null) {
				switch(onFinish){
				case OnFinish.Destroy:
					UnityEngine.Object.Destroy(Services.HUD.TabInventory.TakenObject);
					break;
				case OnFinish.Drop:
					Services.HUD.TabInventory.TakenObject = null;
					break;
				}
			}


			// With no event for eventIndex the action just finishes; e.g. 2 events and eventIndex == 2
			// means Finish.
			if (firesEvents.Length < (eventIndex+1))
				Finish();
			else
				Fsm.Event(firesEvents[eventIndex]);
		}
	}
}
