/*
 * Waits, frame by frame, for the player to click the target object while holding a suitable tool
 * or object from the HUD inventory. The held item's name must match one of toolPrefabs, and the
 * click must land on a collider named like the target. Then FinishAction disposes of the item
 * according to onFinish and finishes. A mismatch, or an empty-cursor click on any collider, sends
 * falseEvent instead, with a message when the owner itself was clicked. All matching is by object
 * name.
 */
using System;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

namespace Actions {
	[ActionCategory("GameLogic")]
	[Tooltip("Wait for tool usage on owner object.")]
	public class UseTool : FsmStateAction
	{
		[RequiredField]
		public FsmOwnerDefault gameObject;

		public OnFinish onFinish;

		[RequiredField]
		[Tooltip("List of suitable tools.")]
		public FsmGameObject[] toolPrefabs;
		
		/// <summary>
		/// Message shown when the owner is clicked with an empty cursor; Reset sets it to 147.
		/// </summary>
		public int _messageId;
		
		[Tooltip("Event to send if the Bool variable is False.")]
		// if use tool is false, then..
		public FsmEvent falseEvent;
		/// <summary>
		/// Resolved in OnEnter; DoHit and FinishAction read its name, so they need OnEnter to have
		/// run first.
		/// </summary>
		private GameObject _gameObject;

		public enum OnFinish { Destroy, Drop, Nothing }

		public override void Reset()
		{
			_messageId = 147;
		}

		public override void OnEnter()
		{
			_gameObject = Fsm.GetOwnerDefaultTarget(gameObject);
		}

		// Code that runs every frame.
		public override void OnUpdate()
		{
			if (Input.GetMouseButtonDown(0)) {
				// A click counts only if the owner has no renderer, is currently visible, or sits
				// on the HUD layer.
				if (Owner.renderer == null || Owner.renderer.isVisible || Owner.layer == LayerMask.NameToLayer("HUD")) {
					Tool tool = Services.HUD.TabInventory.TakenTool;
					GameObject item = Services.HUD.TabInventory.TakenObject;
					
					// A held tool takes precedence over a held object; only one branch runs per
					// click.
					if(tool) {
						foreach (FsmGameObject toolPrefab in toolPrefabs) {
							if (DoHit(toolPrefab.Value.name, tool.name)) {
								return;
							}
						}
						
						// falseEvent is sent whether or not the wrong-tool message was shown.
						ShowWrongToolMessage();
						Fsm.Event(falseEvent);
					} else if (item) {
						foreach (FsmGameObject toolPrefab in toolPrefabs) {
							if (DoHit(toolPrefab.Value.name, item.name)) {
								return;
							}
						}
						ShowWrongToolMessage();
						Fsm.Event(falseEvent);
					}
					else {		// Click with empty cursor, потому что бутафория
						Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
						RaycastHit hit;
						Physics.Raycast(ray, out hit);
						// falseEvent goes out for a click on any collider; the message appears
						// only when that collider carries the owner's name.
						if (hit.collider != null) {
							if (hit.collider.name == Owner.name) {
								Services.HUD.ShowMessageNew(_messageId);
							}
							Fsm.Event(falseEvent);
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

		/// <summary>
		/// Returns true only when the names match and some collider under the cursor is named like
		/// the target. That path has already finished the action.
		/// </summary>
		private bool DoHit(string toolName, string takenToolName) {
			if (toolName == takenToolName) {		// use the right tool
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit[] hits = Physics.RaycastAll(ray);
				
				foreach (RaycastHit hit in hits) {
					if (hit.collider != null && hit.collider.name == _gameObject.name) { // on object
						FinishAction();
						return true;
					}	
				} // end foreach
			}

			return false;
		} // end func
		
		private void ShowWrongToolMessage(){

			// Finds the camera by the object name MainCamera, unlike the Camera.main used
			// elsewhere.
			Camera mainCamera = GameObject.Find("MainCamera").camera;
			Ray ray = mainCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			Physics.Raycast(ray, out hit);
			if (hit.collider != null && hit.collider.name == Owner.name) { // on object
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
						// Matched by type name; only the first UseObject action in the taken
						// object's active state gets OnRightMouseDown.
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
		/// Runs the tool block first. With a tool held and Nothing, it clears TakenObject, so the
		/// object block is then skipped. Destroy and Drop record names through HintsUtil before the
		/// item goes.
		/// </summary>
		private void FinishAction(){
			if (Services.HUD.TabInventory.TakenTool != null) {
				switch(onFinish){
				case OnFinish.Destroy:
					HintsUtil.AddKeyToPlayerItemList(_gameObject.name);
					Services.HUD.TabInventory.RemoveTool(Services.HUD.TabInventory.TakenTool, true, true);
					break;
				case OnFinish.Drop:
					HintsUtil.AddKeyToPlayerItemList(_gameObject.name);		// indikator
					Services.HUD.TabInventory.ReleaseTakenTool();
					break;
				case OnFinish.Nothing:
					Services.HUD.TabInventory.TakenObject = null;
					break;
				}
			}
			
			if (Services.HUD.TabInventory.TakenObject != null) {
				switch (onFinish)
				{
				case OnFinish.Destroy:
					HintsUtil.AddKeyToPlayerItemList(Services.HUD.TabInventory.TakenObject.name);
					UnityEngine.Object.Destroy(Services.HUD.TabInventory.TakenObject);
					break;
				case OnFinish.Drop:
					Services.HUD.TabInventory.TakenObject = null;
					break;
				case OnFinish.Nothing:
					HintsUtil.AddKeyToPlayerItemList(_gameObject.name);
					Services.HUD.TabInventory.TakenObject = null;
					break;
				}
			}

			Finish();
		}
	}
}
