/*
 * Waits for a click on the target object with a listed tool or object. Then it hides the held tool
 * through the inventory's HideTool, using animationTime and ReleaseAfterAnimation, and finishes.
 * Unlike UseTool, its rays start at the GUI camera's world point and run along +z. A wrong or
 * empty click only shows a message: it sends no event and releases nothing.
 */
using System;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

namespace Actions {
	[ActionCategory("GameLogic")]
	[Tooltip("Wait for tool usage on owner object.")]
	public class UseToolHide : FsmStateAction
	{
		[RequiredField]
		public FsmOwnerDefault gameObject;
		
		[RequiredField]
		[Tooltip("List of suitable tools.")]
		public FsmGameObject[] toolPrefabs;

		[RequiredField]
		public FsmString clickMessageUnit;
		
		[RequiredField]
		public FsmString clickMessageLine;

		/// <summary>
		/// Passed to HideTool as the hide time; 0 after Reset.
		/// </summary>
		public FsmFloat animationTime = 0.0f;
		public bool ReleaseAfterAnimation;
		
		private GameObject _gameObject;

		public override void Reset()
		{
			// These defaults name the unit and line of the message for an empty-cursor click on
			// the owner.
			clickMessageUnit = "message";
			clickMessageLine = "not_so_simple";
			animationTime = 0.0f;
			ReleaseAfterAnimation = false;
		}

		public override void OnEnter()
		{
			_gameObject = Fsm.GetOwnerDefaultTarget(gameObject);
		}

		// Code that runs every frame.
		public override void OnUpdate()
		{
			if (Input.GetMouseButtonDown(0)) {
				if (Owner.renderer == null || Owner.renderer.isVisible || Owner.layer == LayerMask.NameToLayer("HUD")) {
					Tool tool = Services.HUD.TabInventory.TakenTool;
					GameObject item = Services.HUD.TabInventory.TakenObject;
					
					if(tool) {
						foreach (FsmGameObject toolPrefab in toolPrefabs) {
							if (toolPrefab.Value.name == tool.name) {		// use the right tool
								Vector3 clickPos = Services.GUICamera.ScreenToWorldPoint(Input.mousePosition);		// там где кликает пользователь
								// Starts the ray at z = -100 under the cursor and casts toward +z.
								// The direction is normalized, so the 500 sets no length.
								clickPos.z = -100f;
								RaycastHit[] hits = Physics.RaycastAll(clickPos,new Vector3(0,0,500)); 
								
								foreach (RaycastHit hit in hits) {
									// The first hit named like the target ends the search and the
									// action.
									if (hit.collider != null && hit.collider.name == _gameObject.name) { // on object
										FinishAction();
										return;
									}	
								} // end foreach
							} // end if exists
						}
						
						ShowWrongToolMessage();
					} else if (item) {
						foreach (FsmGameObject toolPrefab in toolPrefabs) {
							// Held objects are matched by name exactly as tools are.
							if (toolPrefab.Value.name == item.name) {		// use the right tool
								Vector3 clickPos = Services.GUICamera.ScreenToWorldPoint(Input.mousePosition);		// там где кликает пользователь
								clickPos.z = -100f;
								RaycastHit[] hits = Physics.RaycastAll(clickPos,new Vector3(0,0,500)); 
								
								foreach (RaycastHit hit in hits) {
									if (hit.collider != null && hit.collider.name == _gameObject.name) { // on object
										FinishAction();
										return;
									}	
								} // end foreach
							} // end if exists
						}
						
						ShowWrongToolMessage();
					}
					else {		// Click with empty cursor, потому что бутафория
						Vector3 clickPos = Services.GUICamera.ScreenToWorldPoint(Input.mousePosition);		// там где кликает пользователь
						clickPos.z = -100f;
						RaycastHit hit;
						Physics.Raycast(clickPos, new Vector3(0,0,500), out hit);
						
						if (hit.collider != null) {
							if (hit.collider.name == Owner.name) {
								Services.HUD.ShowMessage(clickMessageUnit.Value, clickMessageLine.Value);
							}
						}
					}
				}
			}

			// As in UseTool and UseToolEvent, F6 works only with the cheat flag on.
			if (Input.GetKeyUp(KeyCode.F6) && HintsUtil.CheatFlag)
				foreach (FsmGameObject toolPrefab in toolPrefabs) {
					string nameTool = toolPrefab.Value.name;
					if (!Services.HUD.TabInventory.HighLightTools(new List<string> {nameTool})) {
						Services.HUD.TabInventory.AddTool(nameTool);
						Services.HUD.TabInventory.HighLightTools(new List<string> {nameTool});
					}
				}
		}

		private void ShowWrongToolMessage(){
			Vector3 clickPos = Services.GUICamera.ScreenToWorldPoint(Input.mousePosition);		// там где кликает пользователь
			clickPos.z = -100f;
			RaycastHit hit;
			Physics.Raycast(clickPos, new Vector3(0,0,500), out hit);
			if (hit.collider != null && hit.collider.name == Owner.name) { // on object
				// Floor(value * 5) + 1 picks the line key. For example, value 0.43 gives
				// Floor(2.15) = 2, plus 1, so mess3.
				Services.HUD.ShowMessage("messages_WrongToolApplied", "mess" + (Mathf.Floor(UnityEngine.Random.value * 5) + 1)); // random one to five
			}
		}
		
		/// <summary>
		/// A held object alone is neither hidden nor released; only TakenTool goes to HideTool
		/// before Finish.
		/// </summary>
		private void FinishAction(){
			if (Services.HUD.TabInventory.TakenTool != null) {
				Services.HUD.TabInventory.HideTool(Services.HUD.TabInventory.TakenTool, animationTime.Value, ReleaseAfterAnimation);
			}
			Finish();
		}
	}
}
