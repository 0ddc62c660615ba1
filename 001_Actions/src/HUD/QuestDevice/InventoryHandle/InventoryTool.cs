/*
 * Declares a callback signature that receives the invoking Tool instance.
 */
using UnityEngine;

using Actions;

using HUD;

namespace HUD.QuestDevice.InventoryHandle
{
    public delegate void InvokedByTool (Tool tool);
}
