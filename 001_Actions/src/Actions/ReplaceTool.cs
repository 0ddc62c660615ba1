/*
 * Adds a tool to the inventory: if the inventory holds toolPrefabIsIn, that tool is removed and
 * toolPrefabForReplace is added instead; otherwise toolPrefab is added. It also sets the arrow
 * cursor for interactive owners, records a hint key and, with waitForFinish, waits in OnUpdate
 * until the inventory reports no tool flying.
 */
using UnityEngine;
using HutongGames.PlayMaker;


namespace Actions
{
    [ActionCategory("GameLogic")]
    [Tooltip("Replace necessary object with onother object in inventory")]
    public class ReplaceTool : FsmStateAction
    {
        [Tooltip("Adding instance of this one.")]
        [RequiredField]
        public FsmGameObject toolPrefab;

        [RequiredField]
        [Tooltip("If inventory has this one.")]
        public FsmGameObject toolPrefabIsIn;

        [RequiredField]
        [Tooltip("Replace for this one.")]
        public FsmGameObject toolPrefabForReplace;

        [RequiredField]
        public FsmBool waitForFinish;
        
        public FsmVector3 initPosition;

        public override void Reset()
        {
            initPosition = Vector3.zero;
        }

        public override void OnEnter()
        {
            Interactive interactive = Owner.GetComponent<Interactive>();
            if (interactive)
            {
                Services.Cursor.Icon = CursorIcon.Arrow;
            }

            // A zero position counts as unset and is replaced by the owner's local position; the
            // value is written back into initPosition, so later entries keep it.
            if (initPosition.Value == Vector3.zero)
                initPosition.Value = Owner.transform.localPosition;

            if (Services.HUD.TabInventory.HasTool(toolPrefabIsIn.Value.name))
            {
                Services.HUD.TabInventory.RemoveTool(toolPrefabIsIn.Value.name, true);
                Tool tool = toolPrefabForReplace.Value.GetComponent<Tool>();
                Services.HUD.TabInventory.AddTool(toolPrefabForReplace.Value, null, initPosition.Value, tool.textLabelId.ToString());
            }
            else
            {
                Tool tool = toolPrefab.Value.GetComponent<Tool>();
                Services.HUD.TabInventory.AddTool(toolPrefab.Value, null, initPosition.Value, tool.textLabelId.ToString());
            }

            // The hint key is always toolPrefab's name, even when toolPrefabForReplace was the one
            // added.
            HintsUtil.AddKeyToPlayerItemList(toolPrefab.Value.name);

            if (!waitForFinish.Value)
            {
                Finish();
            }
        }

        public override void OnUpdate()
        {
            if (!Services.HUD.TabInventory.ToolIsFlying)
            {
                Finish();
            }
        }
    }
}
