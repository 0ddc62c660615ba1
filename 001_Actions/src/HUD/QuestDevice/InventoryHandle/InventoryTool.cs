using UnityEngine;

using Actions;

using Holoville.HOTween;
using Holoville.HOTween.Core;
using HUD;
using HUD.Inventory;

namespace HUD.QuestDevice.InventoryHandle
{
    /// <summary>
    /// Callback that receives the Tool that triggered it.
    /// </summary>
    public delegate void InvokedByTool (Tool tool);
}
