/*
 * Forwards tool pickups to this object's PlayMaker FSM. The registered OnToolTake sends "MOUSE
 * DOWN" only when the taken tool's name matches one in _tools and the zone number in this object's
 * name equals HintsUtil's current zone.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HUD.QuestDevice.InventoryHandle
{
    public class QDInventoryToolsHandle : MonoBehaviour
    {
        [SerializeField]
        private List<Tool> _tools;

        private void Awake()
        {
            // Clean runs in Awake and Register in Start, so for objects loaded together every
            // instance cleans before any registers.
            InvokerManager.GetInstance.Clean();
        }

        private void Start()
        {
            RegistryListener();
        }

        private void RegistryListener()
        {
            InvokerManager.GetInstance.Register(OnToolTake);
        }

        private void OnToolTake(Tool tool)
        {
            string objectName = string.Empty;

            try
            {
                // Reading the name of a destroyed object throws, so a callback left registered
                // after destruction returns here.
                objectName = gameObject.name;
            }
            catch (System.Exception)
            {
                return;
            }

            bool isListed = false;
            for (int i = 0; i < _tools.Count; i++)
            {
                if (_tools[i].name == tool.name)
                {
                    isListed = true;
                    break;
                }
            }

            if (isListed == false)
            {
                return;
            }

            int zoneNumber = HintsUtil.GetZoneNumber();
            int displayZoneNumber = 0;
            // Takes the last piece of the first '_' part split at 'S', e.g. "R2S3_Lamp" gives 3.
            // Names lacking either separator stay 0, and int.Parse throws on non-digits.
            string[] nameParts = Utils.SplitString(objectName, "_");
            if (nameParts.Length > 1)
            {
                nameParts = Utils.SplitString(nameParts[0], "S");
                if (nameParts.Length > 1)
                {
                    displayZoneNumber = int.Parse(nameParts[nameParts.Length - 1]);
                }
            }

            if (displayZoneNumber != zoneNumber)
            {
                return;
            }

            PlayMakerFSM fsm = GetComponent<PlayMakerFSM>();
            if (fsm == null)
            {
                return;
            }

            fsm.Fsm.Event("MOUSE DOWN");
        }
    }
}
