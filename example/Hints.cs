using Actions;
using HutongGames.PlayMaker;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Hints and skip (G11): HenrysCabinet (L01) holds the first items under HintsDB's names, a
    /// tool, a zoom zone's exit and a sub-scene transition, and on the cane the FSM that adds and
    /// removes hint keys; TrainStop (L03) holds its two exits; Storage is played as a mini-game,
    /// its FSM's "Play" state running ThisIsMGLocation until "Leave".
    /// </summary>
    public static partial class GameHost
    {
        // The hint targets, above the HUD strip and at depths the effect drops (it sits at z 0).
        public static void HintObjects()
        {
            GameObject cane = HintTarget("L01S0_CaneS0", new Vector3(-300f, 150f, 7f), "Untagged");
            PlayMakerFSM fsm = Listen(cane, "Take", "TakeTube", "DropTube", "TakeUnknown", "Delay", "Refresh");
            var delay = new FsmFloat("delay");
            fsm.FsmVariables.Add(delay);
            fsm.Fsm.GetState("Take").Add<AddIdToHint>(a => a.key = "abc");
            fsm.Fsm.GetState("TakeTube").Add<AddIdToHint>(a => a.key = "L01S0_BlueprintTube");
            fsm.Fsm.GetState("DropTube").Add<RemoveHintId>(a => a.key = "L01S0_BlueprintTube");
            fsm.Fsm.GetState("TakeUnknown").Add<AddIdToHint>(a => a.key = "L01S9_Unknown");
            fsm.Fsm.GetState("Delay").Add<GetTimeDelayHint>(a => a.store = delay);
            fsm.Fsm.GetState("Refresh").Add<RefreshHintButton>();
            HintTarget("L01S1_PaperKnife", new Vector3(-100f, 150f, 3f), "Tool");
            HintTarget("L01S1_ConvertActivator", new Vector3(100f, 150f, 3f), "Untagged");
            HintTarget("ExitButton2", new Vector3(300f, 150f, 0f), "Untagged");
            HintTarget("ToS1_Desk", new Vector3(0f, -100f, 0f), "Transition");
        }

        private static void BuildTrainStop()
        {
            SceneCamera();
            HintTarget("L4_Door", new Vector3(200f, 0f, 0f), "Transition");
            HintTarget("GoBack_L02", new Vector3(-200f, -150f, 0f), "Transition");
        }

        private static GameObject HintTarget(string name, Vector3 position, string tag)
        {
            var go = new GameObject(name);
            go.tag = tag;
            go.transform.position = position;
            return go;
        }

        private static void BuildStorage()
        {
            SceneCamera();
            PlayMakerFSM fsm = new GameObject("MiniGame").AddComponent<PlayMakerFSM>();
            fsm.Fsm.AddState("Play").Add<ThisIsMGLocation>().AddTransition("Leave", "Done");
            fsm.Fsm.AddState("Done");
        }
    }
}
