using System.Collections.Generic;
using HUD.QuestDevice.InventoryHandle;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The quest device (G51): in MineDown two devices of zones 2 and 3, each listing the paper
    /// knife, whose FSMs go from Idle to Pressed on MOUSE DOWN; in the quest-device scene (53) a gear
    /// (bg, the turning Teeth and the Ghost) whose FSM takes FadeOut, turned after M and finished
    /// after F by SendingMessage.
    /// </summary>
    public static partial class GameHost
    {
        private static void BuildMineDown()
        {
            SceneCamera();
            var root = new GameObject("QuestDevice");
            root.SetActive(false);
            foreach (string name in new[] { "QuestDeviceS2_Lock", "QuestDeviceS3_Lock" })
            {
                GameObject device = Child(root, name);
                device.AddComponent<PlayMakerFSM>().Fsm.AddState("Idle").AddTransition("MOUSE DOWN", "Pressed");
                device.GetComponent<PlayMakerFSM>().Fsm.AddState("Pressed");
                Set(device.AddComponent<QDInventoryToolsHandle>(), "_tools", new List<Tool> { ToolPrefab("L01S1_PaperKnife").GetComponent<Tool>() });
            }
            root.SetActive(true);
        }

        private static void BuildQuestDevice()
        {
            SceneCamera();
            var root = new GameObject("QuestDevice");
            root.SetActive(false);

            GameObject gear = Child(root, "Gear");
            gear.AddComponent<PlayMakerFSM>().Fsm.AddState("Idle").AddTransition("FadeOut", "FadeOut");
            gear.GetComponent<PlayMakerFSM>().Fsm.AddState("FadeOut");
            var component = gear.AddComponent<QuestDeviceGear>();
            Set(component, "_bgSprite", Child(gear, "bg").AddComponent<exSprite>());
            Child(gear, "Teeth");
            GameObject ghost = Child(root, "Ghost");
            ghost.AddComponent<exSprite>().color = Color.gray;
            Set(component, "toolGhost", ghost);
            foreach (var step in new[] { (KeyCode.M, "MoveOnePosition"), (KeyCode.F, "FinishEffect") })
            {
                GameObject tree = ToolTree(root, step.Item2, step.Item1);
                var send = tree.AddComponent<SendingMessage>();
                Set(send, "_target", gear);
                Set(send, "_message", step.Item2);
                tree.GetComponent<Sequence>().AddAction(send);
            }
            root.SetActive(true);
        }
    }
}
