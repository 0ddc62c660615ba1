/*
 * Removes a tool from the inventory, matched by the name of the given GameObject, only if the
 * inventory holds it, then finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;


namespace Actions
{
    [ActionCategory("GameLogic")]
    [Tooltip("Remove tool from inventory")]
    public class RemoveTool : FsmStateAction
    {
        [RequiredField]
        [Tooltip("Remove this tool")]
        public FsmGameObject toolPrefabIsIn;

        public override void OnEnter()
        {
            if (Services.HUD.TabInventory.HasTool(toolPrefabIsIn.Value.name))
                Services.HUD.TabInventory.RemoveTool(toolPrefabIsIn.Value.name, true);

            Finish();
        }
    }
}
