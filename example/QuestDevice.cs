using System.Collections.Generic;
using Actions;
using HUD.QuestDevice.InventoryHandle;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The quest device (G51): in MineDown two devices in zoom zones 2 and 3 (a click on a zone opens
    /// it: ZoomZoneNumber set), each listing the paper knife, which lies in the level, whose FSMs go
    /// from Idle to Pressed on MOUSE DOWN, and the fire Mine's Lamp waits for; in the quest-device
    /// scene (53) a gear (bg, the turning Teeth and the Ghost) whose FSM takes FadeOut, turned after
    /// M and finished after F by SendingMessage.
    /// </summary>
    public static partial class GameHost
    {
        private static void BuildMineDown()
        {
            SceneCamera();
            var root = new GameObject("QuestDevice");
            root.SetActive(false);
            foreach (int zone in new[] { 2, 3 })
            {
                Control(root, "ZoneS" + zone, new Vector3(zone * 200f - 500f, 0f, 0f), new Vector2(100f, 100f))
                    .Add<SetIntValue>(a => { a.intVariable = new FsmInt("ZoomZoneNumber"); a.intValue = zone; });
                GameObject device = Child(root.transform.Find("ZoneS" + zone).gameObject, "QuestDeviceS" + zone + "_Lock");
                device.AddComponent<PlayMakerFSM>().Fsm.AddState("Idle").AddTransition("MOUSE DOWN", "Pressed");
                device.GetComponent<PlayMakerFSM>().Fsm.AddState("Pressed");
                Set(device.AddComponent<QDInventoryToolsHandle>(), "_tools", new List<Tool> { ToolPrefab("L01S1_PaperKnife").GetComponent<Tool>() });
            }
            LyingTool(Child(root, "L01S1_PaperKnife"), new Vector3(0f, 200f, 0f));
            // The fire, lit by a click: L27_isFireBurn, which Mine's Lamp waits for.
            Control(root, "Fire", new Vector3(0f, -200f, 0f), new Vector2(100f, 100f))
                .Add<SetGlobalBool>(a => { a.boolVar = GlobalBool.L27_isFireBurn; a.value = true; });
            root.SetActive(true);
        }

        private static void BuildQuestDevice()
        {
            SceneCamera();
            var root = new GameObject("QuestDevice");
            root.SetActive(false);
            _nodeId = 0;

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
                var send = Node<SendingMessage>(tree);
                send.GetTargetType();
                send.target = gear;
                Set(send, "_message", step.Item2);
                tree.GetComponent<Sequence>().AddAction(send);
            }
            root.SetActive(true);
        }
    }
}
