using Actions;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Hints and skip (G11): HenrysCabinet (L01) holds the first items under HintsDB's names: the
    /// cane, whose click takes it (its states add its hint key, wait the hint's delay and refresh
    /// the button; a second click puts it back and removes the key), the tube a click takes, the
    /// desk's transition whose click opens zone 1 (shown while it is open) and that zone's exit
    /// button closing it, in zone 1 the paper knife and screws (taken into the bar), and the
    /// activator wanting the knife. The cane's FSM is kept by its Savable, the tube, knife and
    /// screws by their TotalSavers. TrainStop (L03) holds its two exits, to L04 and back to L02.
    /// </summary>
    public static partial class GameHost
    {
        // The hint targets, above the HUD strip and at depths the effect drops (it sits at z 0).
        public static void HintObjects()
        {
            var cane = Clickable("L01S0_CaneS0", new Vector3(-300f, 150f, 7f), "Untagged").AddComponent<PlayMakerFSM>();
            var delay = new FsmFloat("delay");
            cane.FsmVariables.Add(delay);
            cane.Fsm.AddState("Idle").AddTransition("MOUSE UP", "Take");
            cane.Fsm.AddState("Take").Add<AddIdToHint>().Add<GetTimeDelayHint>(a => a.store = delay).AddTransition("FINISHED", "Delay");
            cane.Fsm.AddState("Delay").Add<Wait>(a => a.time = delay).AddTransition("FINISHED", "Taken");
            cane.Fsm.AddState("Taken").Add<RefreshHintButton>().AddTransition("MOUSE UP", "Put back");
            cane.Fsm.AddState("Put back").Add<RemoveHintId>().Add<RefreshHintButton>().AddTransition("FINISHED", "Idle");
            cane.gameObject.AddComponent<Savable>();
            GameObject tube = Clickable("L01S0_BlueprintTube", new Vector3(-400f, -50f, 0f), "Untagged");
            Pressed(tube).Add<AddIdToHint>().Add<ActivateGameObject>(a => a.activate = false);
            tube.AddComponent<TotalSaver>();

            // Zone 1, inactive until the desk opens it; its exit button, inside, closes it.
            var zone = new GameObject("Zone1");
            zone.SetActive(false);
            foreach (var way in new[] { ("ToS1_Desk", 0f, 1), ("ExitButton1", 350f, 0) })
                Pressed(Clickable(way.Item1, new Vector3(way.Item2, -100f, 0f), "Transition"))
                    .Add<SetIntValue>(a => { a.intVariable = new FsmInt("ZoomZoneNumber"); a.intValue = way.Item3; })
                    .Add<ActivateGameObject>(a => { a.gameObject = Target(zone); a.activate = way.Item3 == 1; });
            GameObject.Find("ExitButton1").transform.parent = zone.transform;
            // Their savers keep no active state, as ZoomZone has it for what a zone holds (a closed
            // zone's objects are inactive); a taken one is marked destroyed, so it goes when the zone
            // opens again.
            foreach (var tool in new[] { ("L01S1_PaperKnife", -100f, 150f), ("L01S1_Screws", 150f, -20f) })
            {
                GameObject item = Clickable(tool.Item1, new Vector3(tool.Item2, tool.Item3, 3f), "Untagged");
                item.transform.parent = zone.transform;
                var saver = item.AddComponent<TotalSaver>();
                saver.storeActiveState = false;
                Pressed(item).Add<TakeTool>(a => { a.toolPrefab = ToolPrefab(tool.Item1); a.waitForFinish = false; })
                    .Add<SetProperty>(a => { a.targetObject = saver; a.propertyName = "gameObjectIsDestroyed"; a.value = true; })
                    .Add<ActivateGameObject>(a => a.activate = false);
            }
            HintTarget("L01S1_ConvertActivator", new Vector3(100f, 150f, 3f), "Untagged");
        }

        private static void BuildTrainStop()
        {
            Exit("L4_Door", new Vector3(200f, 0f, 0f), "EngineerHouse", 0).tag = "Transition";
            Exit("GoBack_L02", new Vector3(-200f, -150f, 0f), "Train2", 0).tag = "Transition";
        }

        // A hint target the player clicks, with an 80-unit collider.
        private static GameObject Clickable(string name, Vector3 position, string tag)
        {
            GameObject go = HintTarget(name, position, tag);
            go.AddComponent<BoxCollider>().size = new Vector3(80f, 80f, 1f);
            return go;
        }

        private static GameObject HintTarget(string name, Vector3 position, string tag)
        {
            var go = new GameObject(name);
            go.tag = tag;
            go.transform.position = position;
            return go;
        }
    }
}
