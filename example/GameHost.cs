using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Actions;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The host's part of the game: what the first scene and the prefabs would hold, built in code,
    /// then the first scene is started and frames are run.
    /// </summary>
    public static partial class GameHost
    {
        // The build's scene list: the start, splash and menu, the intro a new game starts at (3), the
        // game's levels as HintsDB names them (L01 is index 4), then the mini-games' scenes, with the
        // quest device at 53 (LevelLoader keeps no save for it).
        public static readonly string[] SceneNames =
        {
            "Start", "Splash", "MainMenu", "Intro",
            "HenrysCabinet", "Train2", "TrainStop", "EngineerHouse", "Fork", "BridgeEdge", "Funicular",
            "ConstructionSite", "CollapsePlace", "Tunnel", "MountainTrail", "HutFront", "Hut", "Crossing",
            "Square", "Arbour", "Hall", "Storage", "Quarter", "Forge", "Pottery", "InTemple", "Temple",
            "Cave1", "Cave2", "Tellur", "MineDown", "Mine", "CrystallCave", "Grotto", "CaveUp", "Mountain",
            "Disc", "LockPick", "SafeDials", "PhotoScraps", "FusePanel", "PlugBoard", "Rings", "PotionPipes",
            "ZodiacSlide", "ShieldShards", "MemoryPairs", "PhotoScraps19", "Blocks", "PottersWheel",
            "GoldCups", "FifteenSlider", "DiceTurnstiles", "QuestDevice", "ColourLinks", "Statues", "BallTiles",
            "PistonCrystals", "PicturePuzzle", "PackingBox", "GateGears", "SpotDifference", "Circuit",
            "KeyPad", "KeySafe", "ShootingGallery"
            , "CabinetHO", "TrainHO", "PlateHO", "LockerHO", "Credits"
        };

        // The start command: the first scene, then only frames and the player's input, printing
        // what the screen shows at each step.
        public static void Run()
        {
            Setup();
            Application.LoadLevel(0);
            Show("splash", 3);
            ClickOn(GameObject.Find("Splash"));
            Show("menu", 2);
            if (GameObject.Find("ProfWinAutoPopup") != null)
            {
                TypeKeys("Ann");
                Press(KeyCode.Return);
                Show("first run: name given", 1);
            }
            ClickOn(GameObject.Find("PlayButton"));
            Show("play", 15);
            if (GameObject.Find("Casual") != null)
            {
                ClickOn(GameObject.Find("Casual"));
                Show("new game: intro", 60);
                for (int slide = 0; slide < 3; slide++)
                {
                    ClickOn(GameObject.Find("SlideShow"));
                    Engine.RunFrames(30);
                }
            }
            Show("level", 60);
            Console.WriteLine("HUD camera on: " + Services.HUDCamera.enabled);
            var exit = (gotolevel)UnityEngine.Object.FindObjectOfType(typeof(gotolevel));
            if (exit != null)
            {
                ClickExit(exit.name);
                Show("through the exit", 1);
            }
        }

        // Runs frames, then prints the level and the texts on screen.
        private static void Show(string step, int frames)
        {
            Engine.RunFrames(frames);
            Console.WriteLine("-- " + step + ": level " + Application.loadedLevel + " " + Application.loadedLevelName);
            foreach (var drawing in GUI.Drawn.Where(d => !string.IsNullOrEmpty(d.text)))
                Console.WriteLine("screen: " + drawing.text);
            foreach (TextMesh text in UnityEngine.Object.FindObjectsOfType(typeof(TextMesh)))
                if (!string.IsNullOrEmpty(text.text))
                    Console.WriteLine("text: " + text.text);
            foreach (Collider control in UnityEngine.Object.FindObjectsOfType(typeof(Collider)))
                if (control.GetComponent<PlayMakerFSM>() != null && control.transform.parent != null && control.transform.parent.name == "GameModes")
                    Console.WriteLine("control: " + control.name);
        }

        // The player's click on an object's collider as the scene camera shows it.
        private static void ClickOn(GameObject go)
        {
            Input.SetMousePosition(UnityEngine.Camera.main.WorldToScreenPoint(go.transform.TransformPoint(go.GetComponent<BoxCollider>().center)));
            Engine.RunFrame();
            Input.SetMouseButton(0, true);
            Engine.RunFrame();
            Input.SetMouseButton(0, false);
            Engine.RunFrame();
        }

        public static void Press(KeyCode key)
        {
            Input.SetKey(key, true);
            Engine.RunFrame();
            Input.SetKey(key, false);
            Engine.RunFrame();
        }

        public static void TypeKeys(string keys)
        {
            foreach (char c in keys.ToUpperInvariant())
                Press((KeyCode)Enum.Parse(typeof(KeyCode), c.ToString()));
        }

        /// <summary>
        /// Sets the data path, registers the prefabs the code loads and the scene builders.
        /// </summary>
        public static void Setup()
        {
            Application.dataPath = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../001_Actions"));
            BuildServicesPrefab();
            BuildGlobals();
            BuildBlocker();
            BuildMenus();
            for (int i = 0; i < SceneNames.Length; i++)
                Engine.RegisterScene(i, SceneNames[i], Builder(SceneNames[i]));
        }

        // A scene's builder is the method named "Build" + the scene's name, in any file of this
        // class; a scene without one is empty. A level of HintsDB's list then gets what every level
        // holds, and a level a mini-game is entered from gets its control.
        private static System.Action Builder(string scene)
        {
            MethodInfo build = typeof(GameHost).GetMethod("Build" + scene, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            var builder = build != null ? (System.Action)Delegate.CreateDelegate(typeof(System.Action), build) : () => { };
            if (HintsUtil.GetLevelList().ContainsValue(scene))
                builder += () => Level(scene);
            return MiniGames.Values.Any(g => g.level == scene) ? builder + (() => MiniGameEntries(scene)) : builder;
        }

        public static int LevelIndex(string scene)
        {
            return Array.IndexOf(SceneNames, scene);
        }

        // The project's globals asset.
        private static void BuildGlobals()
        {
            FsmVariables.GlobalVariables.Add(
                new FsmBool("00Sys_isESCBlocked"), new FsmBool("00Sys_isCheatOn"), new FsmBool("00Sys_isOpenDiary"),
                new FsmBool("00Sys_isOpenMap"), new FsmInt("ZoomZoneNumber"), new FsmInt("00Sys_CurMapPage"));
            FsmVariables.GlobalVariables.Add(new FsmBool("difference_found"));
            FsmVariables.GlobalVariables.Add(new FsmBool("dancing_hall_opened"));
            FsmVariables.GlobalVariables.Add(new FsmBool("key_safe_completed"));
            FsmVariables.GlobalVariables.Add(new FsmBool("tir_game_completed"));
            FsmVariables.GlobalVariables.Add(new FsmBool("gate_game_completed"));
            FsmVariables.GlobalVariables.Add(new FsmBool(PuzzleVariable));
        }

        // Prefabs/BlockAllPrefab (UtilsMG.Block): a collider over the whole screen, in front of
        // everything the scene camera shows, that takes the clicks made during a move.
        private static void BuildBlocker()
        {
            GameObject blocker = Engine.CreatePrefab("Prefabs/BlockAllPrefab", "BlockAllPrefab");
            blocker.transform.position = new Vector3(0f, 0f, -900f);
            blocker.AddComponent<BoxCollider>().size = new Vector3(10000f, 10000f, 1f);
        }

        // The scene's camera, as every level holds it: tagged MainCamera, orthographic, one unit a
        // pixel at 768 high, looking down +z from z -1000; the services cameras' layers (HUD, GUI,
        // Ignore Raycast) left to them.
        public static Camera SceneCamera()
        {
            var go = new GameObject("MainCamera");
            go.tag = "MainCamera";
            go.transform.position = new Vector3(0f, 0f, -1000f);
            Camera camera = go.AddComponent<Camera>();
            camera.orthographic = true;
            camera.orthographicSize = 384f;
            camera.farClipPlane = 2000f;
            camera.cullingMask = ~(1 << LayerMask.NameToLayer("HUD") | 1 << LayerMask.NameToLayer("GUI") | 1 << LayerMask.NameToLayer("Ignore Raycast"));
            return camera;
        }

        private static void BuildStart()
        {
            SceneCamera();
            var start = new GameObject("Start").AddComponent<PlayMakerFSM>();
            start.Fsm.AddState("Create services").Add<CreateServiceInstance>().AddTransition("FINISHED", "Load splash");
            start.Fsm.AddState("Load splash").Add<LoadLevel>(a => a.levelName = "Splash");
        }

        public static GameObject Child(GameObject parent, string name)
        {
            var child = new GameObject(name);
            child.transform.parent = parent.transform;
            return child;
        }

        // A mini-game's root under the scene camera, inactive, with its level's FSM (on the root
        // unless another object is given).
        private static GameObject MiniGameRoot(string name, string winEvent, GameObject level = null)
        {
            SceneCamera();
            var root = new GameObject(name);
            root.SetActive(false);
            MiniGameFsm(level ?? root, root, winEvent);
            return root;
        }

        // The root of a game that reports through a global flag (G42-G49), some hiding their root
        // when won: the level's FSM sits beside the root, its "Play" watching the flag, if any.
        private static GameObject FlagGameRoot(string name, string flag)
        {
            var level = new GameObject("Level");
            GameObject root = MiniGameRoot(name, "Solved", level);
            if (flag != null)
                level.GetComponent<PlayMakerFSM>().Fsm.GetState("Play").Add<BoolTest>(a =>
                    { a.boolVariable = new FsmBool(flag); a.isTrue = FsmEvent.GetFsmEvent("Solved"); a.everyFrame = true; });
            return root;
        }

        // A piece at a place in its parent, with a square collider when it has a size.
        private static GameObject MiniGamePiece(GameObject parent, string name, float x, float y, float z, float size)
        {
            GameObject piece = Part(parent, name, new Vector3(x, y, z));
            if (size > 0f)
                piece.AddComponent<BoxCollider>().size = new Vector3(size, size, 1f);
            return piece;
        }

        public static Camera Camera(GameObject parent, string name)
        {
            var camera = Child(parent, name).AddComponent<Camera>();
            camera.orthographic = true;
            camera.orthographicSize = 384f;
            return camera;
        }

        /// <summary>
        /// Sets a serialized field, as the scene file would.
        /// </summary>
        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
        }
    }
}
