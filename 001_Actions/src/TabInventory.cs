/*
 * Fronts an inventory for the HUD: most public methods pass straight to the Inventory component.
 * The class itself wires the scroll buttons and a tab toggle, hides a tool for a while, removes a
 * non-takable tool, and highlights tools by name. Coroutine wrappers start the inventory's
 * coroutines on this component, so they run under this object. The taken tool lives in a static
 * field on Inventory, shared by every instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

public class TabInventory : MonoBehaviour
{
    #region Fields

        [SerializeField] private Toggle             _tabToggle;	
        [SerializeField] private Inventory          _inventory;
        [SerializeField] private InventoryButton    _scrollLeft;
        [SerializeField] private InventoryButton    _scrollRight;

        /// <summary>
        /// Kept only for callers through the properties below; this class never reads them itself.
        /// </summary>
        private GameObject  _takenObject;
        private Fsm         _takenObjectFsm;

    #endregion

    #region Properties

        public bool empty
        {
            get
            {
                return _inventory.empty;
            }
        }

        /// <summary>
        /// Reads a static field, so every TabInventory reports the same taken tool.
        /// </summary>
        public Tool TakenTool { get { return Inventory.takenTool; } }

        public GameObject TakenObject { get { return _takenObject; } set { _takenObject = value; } }
        public bool ToolIsFlying { get { return _inventory.ToolIsFlying; } }
        public Fsm TakenObjectFsm { get { return _takenObjectFsm; } set { _takenObjectFsm = value; } }

    #endregion

    #region Methods
    
        private void Start()
        {
            // Scroll clicks go straight to the inventory's methods; the inventory and both buttons
            // must be assigned before Start.
            _scrollLeft.onClick += _inventory.ScrollLeft;
            _scrollRight.onClick += _inventory.ScrollRight;
            if(_tabToggle != null)
            {
			    _tabToggle.onToggledOn += transform.Deactivate;
			    _tabToggle.onToggledOff += transform.Activate;
			    // The mapping is inverted: a toggled-off tab activates the content and a
			    // toggled-on tab deactivates it, now and on each toggle. A missing toggle or any
			    // other state changes nothing.
			    if(_tabToggle.state == Toggle.State.ToggledOff)
                {
				    transform.Activate(gameObject, EventArgs.Empty);
			    }
			    else if(_tabToggle.state == Toggle.State.ToggledOn)  
                {
				    transform.Deactivate(gameObject, EventArgs.Empty);
			    }  
            }
        }
            
        
        public void AddTool(GameObject toolPrefab, GameObject emitterPrefab, Vector3 initPosition, string messageID)
        {
            // Activates the inventory tab through the HUD service and drops hidden labels before
            // the add starts.
            Services.HUD.TabInventory.gameObject.SetActiveRecursively(true);
            Services.HUD.TabList.RemoveHiddenLabels();

            // Starts the add as a coroutine and returns without waiting for it.
            StartCoroutine(_inventory.AddTool(toolPrefab, emitterPrefab, initPosition, messageID));
        }
        
		/// <summary>
		/// Must itself be run as a coroutine; it completes only when the inventory's add completes.
		/// </summary>
		public IEnumerator AddTool(GameObject go, GameObject susbstitution, GameObject emitterPrefab, string message, bool disableObject)
        {
			yield return StartCoroutine(_inventory.AddTool(go, susbstitution, emitterPrefab, message, disableObject));
		}

        public void AddTool(Tool tool)
        {
            _inventory.AddTool(tool);
        }
        
        public Tool AddTool(string toolName)
        {
            return _inventory.AddTool(toolName);
        }

        public void RemoveTool(CoreTool tool, bool destroy, bool changeCursorOnExit)
        {
            _inventory.RemoveTool(tool, destroy,changeCursorOnExit);
        }

		public void HideTool(Tool tool, float timeHidded,bool releaseAfterDone = false)
		{
			StartCoroutine(HideToolTemporar(tool,timeHidded,releaseAfterDone));
		}
		
		/// <summary>
		/// Hides a tool for timeHidded seconds by making its sprite transparent, disabling its
		/// collider and drop button, freezing the inventory and clearing the shared taken tool,
		/// then restores each after the wait. If this object is deactivated or destroyed during the
		/// wait, nothing is restored.
		/// </summary>
		private IEnumerator HideToolTemporar(Tool tool, float timeHidded,bool releaseAfterDone = false)
		{		
			// The tool must carry an exSprite and a Collider, or this throws.
			var toolSprite = tool.gameObject.GetComponent<exSprite>();
			var col = toolSprite.color;
			col.a = 0.0f;
			toolSprite.color = col;
			tool.CanUseDropButton = false;
			
			var colliderTool = tool.gameObject.GetComponent<Collider>();
			colliderTool.enabled = false;
			
			
			_inventory.FreezeToolsInv(true);
			// Whatever was taken before the hide is taken again after it, even if it differs from
			// the hidden tool.
			var remTool = Inventory.takenTool; 
			Inventory.takenTool = null;
			
			yield return new WaitForSeconds(timeHidded);
			
			Inventory.takenTool = remTool;
			
			col.a = 1.0f;
			toolSprite.color = col;
			tool.CanUseDropButton = true;
			colliderTool.enabled = true;
			
			_inventory.FreezeToolsInv(false);
			
			// Releases the taken tool just restored, not necessarily the hidden one.
			if(releaseAfterDone)
				ReleaseTakenTool();
		}
		
		
		
		/// <summary>
		/// Walks the inventory's children in order and handles only the first whose Tool is not
		/// takable; later ones stay. Every child before it must carry a Tool component.
		/// </summary>
		public void RemoveFlashLightTool()
		{
			var toolsChildsCount = _inventory.transform.GetChildCount();
			
			for (int i=0;i<toolsChildsCount;i++)
			{
				var curTool = _inventory.transform.GetChild(i).GetComponent<Tool>();

				if (!curTool.IsTakable)
				{	
					curTool.ReturnToInventory();
					curTool.Remove(true);
					return;					
				}				
			}
		}
		
		public void ReleaseTakenTool()
		{
			// Does nothing when no tool is taken.
			if(TakenTool != null)
			{
				StartCoroutine(TakenTool.Release(0.0f, false));
			}
		}
        public void RemoveTool(string toolName, bool destroy)
        {
            _inventory.RemoveTool(toolName, destroy);
        }

        public T GetTool<T>(string itemName) where T : CoreTool
        {
            return _inventory.GetTool<T>(itemName);
        }
        
        public Tool GetTool(string toolName)
        {
            return _inventory.GetTool<Tool>(toolName);
        }
        
        public Tool[] GetTools(string toolName)
        {
            return _inventory.GetTools(toolName);
        }
        
        public bool HasTool(string toolName)
        {
            return _inventory.HasTool(toolName);
        }

        /// <summary>
        /// Matches by name, so any held tool with the same name counts, not only this instance.
        /// </summary>
        public bool HasTool(CoreTool tool)
        {
            return _inventory.HasTool(tool.name);
        }

        public void OnChangePerson(bool withClear = true)
        {
			_inventory.ChangePerson(withClear);   
        }

        public IEnumerator ToolTeleport(GameObject go, GameObject substitution, GameObject emitterPrefab, string message)
        {
            yield return StartCoroutine(_inventory.ToolTeleport(go, substitution, emitterPrefab, message));
        }
        
        /// <summary>
        /// Reset is also a Unity message name, so the editor calls this when the component is
        /// reset.
        /// </summary>
        public void Reset()
        {
          _inventory.Clear();  
        }
        
        /// <summary>
        /// Deactivates only the inventory's object, not this tab; ShowTools reactivates it.
        /// </summary>
        public void HideTools()
		{
			var go = _inventory.gameObject;
			go.SetActive(false);
		}
		
		public void ShowTools()
		{
			var go = _inventory.gameObject;
			go.SetActive(true);
		}

        /// <summary>
        /// Returns false at once for an empty list. Otherwise highlights each direct child of the
        /// inventory whose object name is in the list, and brings the HUD panel in only if one
        /// matched; e.g. names {"a", "b"} with children a and c highlight a and return true.
        /// </summary>
        public bool HighLightTools(List<string> toolsName)
        {
            if(toolsName.Count == 0) 
                return false;

            int toolCount = _inventory.transform.GetChildCount();
            bool foundAny = false;
            for(int i = 0; i < toolCount; i++)
            {
                var tool = _inventory.transform.GetChild(i);

                if(toolsName.Contains(tool.name))
                {
                    // A matched child must carry a Tool component.
                    tool.GetComponent<Tool>().HighLight();
                    foundAny = true;
                }
            }

            if(foundAny)
            {
                Services.HUD.Panel.BringInTemporar();
            }
            return foundAny;
        }
    #endregion
}
