using System;
using System.Collections.Generic;
using System.Linq;
using Actions;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Level travel (G8): levels with exits, fades and TargetCamera, the HUD's map button with its
    /// Control_FSM and the city map prefab (nodes N01..N32), and a map tab.
    /// </summary>
    public static partial class GameHost
    {
        // HenrysCabinet (L01): an exit by name to Train2 (its collider centre off its position) and
        // one by index to TrainStop; the hint targets.
        private static void BuildHenrysCabinet()
        {
            Exit("toTrain2", new Vector3(200f, 100f, 0f), "Train2", 0);
            Exit("toTrainStop", new Vector3(-200f, 100f, 0f), null, LevelIndex("TrainStop"));
            HintObjects();
        }

        // EngineerHouse (L04), where the map is opened, with a map tab beside a diary tab.
        private static void BuildEngineerHouse()
        {
            MapTabs();
        }

        // What every level (L01-L32) holds beside what its builder made: the scene camera if it
        // made none; the exits of the game's level map (HintsDB) as the hint reads them, tagged
        // "Transition": "L<n>_..." to each level it leads on to, "GoBack_L<nn>" to the level listing
        // it (an exit the builder made to that level takes the name; else the way back lies at the
        // left, the ways on in a row above the HUD strip); its travel FSM, which keeps the location
        // and opens its own map node and those of its exits' levels as the level is reached;
        // TargetCamera (a camera drawing into a texture, which the exits' zoom follows) and the
        // fades, unless it has them.
        private static void Level(string scene)
        {
            int level = LevelIndex(scene) - 3;
            if (UnityEngine.Camera.main == null)
                SceneCamera();
            Func<gotolevel, int> leads = e => string.IsNullOrEmpty(e.LevelName) ? e.OrLevelIndex : LevelIndex(e.LevelName);
            Func<IEnumerable<gotolevel>> exits = () => UnityEngine.Object.FindObjectsOfType(typeof(gotolevel)).Cast<gotolevel>();
            Dictionary<int, int[]> map = HintsUtil.GetLevelMap();
            float[] row = { 90f, 240f, -60f };
            int n = 0;
            foreach (int to in HintsUtil.GetTransitions(level, map))
            {
                bool back = map[level] == null || !map[level].Contains(to);
                string name = back ? "GoBack_L" + to.ToString("00") : "L" + to + "_" + SceneNames[to + 3];
                gotolevel exit = exits().FirstOrDefault(e => leads(e) == to + 3) ?? Exit(name, back ? new Vector3(-450f, 0f, 0f) : new Vector3(row[n++], -170f, 0f), SceneNames[to + 3], 0);
                if (exit.tag != "Transition")
                {
                    exit.name = name;
                    exit.tag = "Transition";
                }
            }
            var travel = new GameObject("Travel").AddComponent<PlayMakerFSM>();
            travel.FsmVariables.Add(new FsmInt("location"));
            FsmState reached = travel.Fsm.AddState("Reached");
            reached.Add<GetCurrentLocation>(a => a.store = new FsmInt("location"));
            foreach (int node in exits().Select(e => leads(e) - 3).Prepend(level))
                reached.Add<SetMapState>(a => { a._locIndex = node; a._stateValue = 1; });
            if (GameObject.Find("TargetCamera") == null)
            {
                var target = new GameObject("TargetCamera").AddComponent<Camera>();
                target.orthographic = true;
                target.orthographicSize = 384f;
                target.targetTexture = new RenderTexture(1024, 768, 24);
            }
            if (UnityEngine.Object.FindObjectOfType(typeof(CameraFade)) == null)
                LevelFades();
        }

        private static GameObject FadePrefab()
        {
            return (GameObject)Resources.Load("Prefabs/HUD/Fade");
        }

        // An exit: a 100-unit box whose centre is 20 right and 10 up of its position.
        private static gotolevel Exit(string name, Vector3 position, string levelName, int levelIndex)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            go.transform.position = position;
            BoxCollider box = go.AddComponent<BoxCollider>();
            box.size = new Vector3(100f, 100f, 1f);
            box.center = new Vector3(20f, 10f, 0f);
            var exit = go.AddComponent<gotolevel>();
            exit.LevelName = levelName;
            exit.OrLevelIndex = levelIndex;
            exit.pObject = FadePrefab();
            go.SetActive(true);
            return exit;
        }

        // The level's fades: ScreenFader (from black, and to the next level once the hidden objects
        // are found) and CameraFade.
        public static ScreenFader LevelFades()
        {
            var go = new GameObject("Fades");
            go.SetActive(false);
            var fader = go.AddComponent<ScreenFader>();
            Set(fader, "fadePrefab", FadePrefab());
            Set(go.AddComponent<CameraFade>(), "pObject", FadePrefab());
            go.SetActive(true);
            return fader;
        }

        // __HUD/mapButton, right above the hint button: CityMap with the map prefab, and its
        // Control_FSM (off on levels 4-6 and in Expert mode), whose click state sends CreateMap and
        // whose CloseMap (the map's close button) sends DestroyMap.
        private static void BuildMapButton(GameObject hud)
        {
            var go = Part(hud, "mapButton", new Vector3(440f, -220f, -10f));
            go.AddComponent<BoxCollider>().size = new Vector3(60f, 60f, 1f);
            Set(go.AddComponent<CityMap>(), "_mapPrefab", BuildMap());
            var fsm = go.AddComponent<PlayMakerFSM>();
            fsm.FsmName = "Control_FSM";
            fsm.Fsm.AddState("Idle").AddTransition("MOUSE DOWN", "Open map");
            fsm.Fsm.AddState("Open map").Add<SendMessage>(a => a.functionName = "CreateMap").AddTransition("FINISHED", "Idle");
            fsm.Fsm.AddState("Close map").Add<SendMessage>(a => a.functionName = "DestroyMap").AddTransition("FINISHED", "Idle");
            fsm.Fsm.AddGlobalTransition("CloseMap", "Close map");
        }

        // The city map (GUI layer): nodes N01..N32 on a grid of 8 by 4, each with its Close, Done,
        // Action and Here sprites and an FSM whose MOUSE DOWN shows the loading label and runs
        // GoToLevel to its location (Lnn is scene nn + 3); top right the close button.
        private static GameObject BuildMap()
        {
            GameObject map = Engine.CreatePrefab("Prefabs/Map/CityMap", "CityMap");
            map.transform.position = new Vector3(0f, 0f, -300f);
            for (int n = 1; n <= 32; n++)
            {
                var node = Part(map, "N" + n.ToString("00"), new Vector3(-350f + 100f * ((n - 1) % 8), 150f - 100f * ((n - 1) / 8), -10f));
                node.AddComponent<BoxCollider>().size = new Vector3(60f, 60f, 1f);
                node.AddComponent<InitMapNode>();
                foreach (string sprite in new[] { "Close", "Done", "Action", "Here" })
                    Part(node, sprite).AddComponent<exSprite>();
                string level = SceneNames[n + 3];
                var fsm = node.AddComponent<PlayMakerFSM>();
                fsm.Fsm.AddState("Idle").AddTransition("MOUSE DOWN", "Go");
                fsm.Fsm.AddState("Go").Add<ShowLoadingScreen>().Add<GoToLevel>(a => a.levelName = level);
            }
            Control(map, "closeButton", new Vector3(450f, 300f, -10f), new Vector2(60f, 40f)).Add<SendEventToAll>(a => a.sendEvent = "CloseMap");
            SetLayer(map, "GUI");
            return map;
        }

        // Two tabs, right of the scene: the diary's (raised at the start) and the map's, which shows
        // the map object while it is raised.
        private static void MapTabs()
        {
            var tabs = new GameObject("Tabs");
            tabs.SetActive(false);
            TabHistory diary = Tab<TabHistory>(tabs, "tabDiary", 200f);
            TabMap map = Tab<TabMap>(tabs, "tabMap", 140f);
            Set(diary, "_isStartingOne", true);
            Set(diary, "_tabs", new Tab[] { map });
            Set(map, "_tabs", new Tab[] { diary });
            Set(map, "_map", Part(tabs, "Map"));
            tabs.SetActive(true);
        }

        private static T Tab<T>(GameObject parent, string name, float y) where T : Tab
        {
            var go = Part(parent, name, new Vector3(420f, y, 0f));
            go.AddComponent<BoxCollider>().size = new Vector3(60f, 40f, 1f);
            var toggle = go.AddComponent<UIStateToggleBtn>();
            var tab = go.AddComponent<T>();
            toggle.scriptWithMethodToInvoke = tab;
            toggle.methodToInvoke = "Tap";
            return tab;
        }

        // The run's travel: a click on the level's exit (the mouse over it, pressed, released),
        // then the frames until the next level has loaded.
        public static void ClickExit(string exit)
        {
            ClickOn(GameObject.Find(exit));
            Engine.RunFrames(59);
        }
    }
}
