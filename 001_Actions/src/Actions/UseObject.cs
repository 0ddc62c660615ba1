/*
 * A PlayMaker action that lets the player pick up the owner object and carry it under the mouse
 * cursor. OnEnter returns any held tool to the inventory, disables the object's collider, moves it
 * to the HUD layer and registers it and this FSM as the inventory's taken object. OnUpdate keeps
 * it on the cursor. A right click puts it back and fires the false event. If other code clears the
 * inventory's taken object, that counts as a use: the object is put back, the true event fires and
 * the action finishes.
 */
using HutongGames.PlayMaker;
using UnityEngine;


namespace Actions
{
	[ActionCategory(ActionCategory.Material)]
	[Tooltip("Apply scene object to other one.")]
	public class UseObject : FsmStateAction
	{
		[RequiredField]
		public FsmOwnerDefault _gameObject;
		
		public GameObject _target;
		
		public FsmEvent _isTrue;
		
		public FsmEvent _isFalse;
		
		private Transform _transform;
		
		private Collider _collider;
		
		/// <summary>
		/// World position captured on enter; both exit paths move the object back here.
		/// </summary>
		private Vector3 _initialPosition;
		
		private GameObject _go;
		
		private Camera _camera;
		
		/// <summary>
		/// Layer from before the switch to HUD; only the right-click path puts it back.
		/// </summary>
		private int _oldLayer;

	
	
		public override void Reset()
		{
			_target = null;
			_gameObject = null;
		}
		
		public override void OnEnter()
		{
			
			Owner.GetComponent<PlayMakerFSM>().StartCoroutine(PlaySound.PlayTestSound("menusnd_03"));
			
			// Cached once, because OnUpdate converts the mouse position through this camera every
			// frame.
			_camera = Camera.main;
			if (Services.HUD.TabInventory.TakenTool != null)
			{
				Tool tool = Services.HUD.TabInventory.TakenTool.GetComponent<Tool>();
				if (tool != null)
				{
					tool.ReturnToInventory();
				}
			}
			
			// The owner target's collider and transform are cached so that both exit paths can
			// restore them.
			_go = Fsm.GetOwnerDefaultTarget(_gameObject);
			_collider = _go.collider;
			_transform = _go.transform;
			
			_initialPosition = _transform.position;
			_collider.enabled = false;
			Services.HUD.TabInventory.TakenObject = _go;
			Services.HUD.TabInventory.TakenObjectFsm = Fsm;
			_oldLayer = Services.HUD.TabInventory.TakenObject.layer;
			Services.HUD.TabInventory.TakenObject.layer = LayerMask.NameToLayer("HUD");
		}
		public override void OnUpdate()
		{
			
			Vector3 mousePosition = _camera.ScreenToWorldPoint(Input.mousePosition);
			// Fixed depth of -70 keeps the carried object on one plane, whatever z the
			// screen-to-world conversion gives.
			mousePosition.z = -70;
            _transform.position = mousePosition;
			
			if (Input.GetMouseButtonDown(1))
			{
				OnRightMouseDown();
				return;
			}
			
			// Null here means code outside this action cleared the taken object, which is read as
			// the object having been applied.
			if (Services.HUD.TabInventory.TakenObject == null)
			{
				_transform.position = _initialPosition;
				_collider.enabled = true;
				Services.HUD.TabInventory.TakenObject = null;
				Services.HUD.TabInventory.TakenObjectFsm = null;
				Services.Cursor.Icon = CursorIcon.Arrow;
				Fsm.Event(_isTrue);
				Finish();
			}
		}
		public void OnRightMouseDown()
		{
			// Reads the layer through the inventory, so this relies on TakenObject still referring
			// to this object.
			Services.HUD.TabInventory.TakenObject.layer = _oldLayer;
			_transform.position = _initialPosition;
			_collider.enabled = true;
			Services.HUD.TabInventory.TakenObject = null;
			Services.HUD.TabInventory.TakenObjectFsm = null;
			Services.Cursor.Icon = CursorIcon.Arrow;
			Fsm.Event(_isFalse);
		}
		
	}
}
