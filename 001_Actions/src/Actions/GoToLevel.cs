using UnityEngine;
using HutongGames.PlayMaker;

namespace Actions
{
    /// <summary>
    /// Loads a level by name unless the player is dragging a tool or carrying an object.
    /// </summary>
    [ActionCategory(ActionCategory.ScriptControl)]
    [Tooltip("Animated transition to other level.")]
    public class GoToLevel : FsmStateAction
    {
        [RequiredField]
        public FsmString levelName;

        public override void Reset()
        {
            levelName = string.Empty;
        }

        public override void OnEnter()
        {
            // Holding a tool or an object blocks the transition; the action still finishes so the FSM
            // does not stall.
            if (Services.HUD.TabInventory.TakenTool != null || Services.HUD.TabInventory.TakenObject != null)
            {
                Finish();
                return;
            }
            Services.LevelLoader.LoadLevel(levelName.Value);
            Finish();
        } 
    }
}
