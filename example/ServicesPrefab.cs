using System.Reflection;
using Actions;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Prefabs/__Services, as the prefab holds it: the services root with its cursor, SaveLoad,
    /// HUD (HudPrefab.cs), level loader, audio player and cameras, and the prefabs they reference.
    /// One method a part.
    /// </summary>
    public static partial class GameHost
    {
        private static void BuildServicesPrefab()
        {
            GameObject root = Engine.CreatePrefab("Prefabs/__Services", "__Services");
            root.tag = "Services";

            GameObject exitWindow = BuildExitWindow();
            GameObject fade = BuildFadePrefab();
            Cursor cursor = BuildCursor(root);
            var saveLoad = Child(root, "__SaveLoad").AddComponent<SaveLoad>();
            HUDInstance hud = BuildHud(root, exitWindow, fade);
            LevelLoader levelLoader = BuildLevelLoader(root, fade);
            AudioPlayer audioPlayer = BuildAudioPlayer(root);

            var services = root.AddComponent<Services>();
            root.AddComponent<PlayMakerFSM>().Fsm.AddState("Idle").AddTransition("Global_ESCopen", "ESC open");
            root.GetComponent<PlayMakerFSM>().Fsm.AddState("ESC open");
            Set(services, "_childCursor", cursor);
            Set(services, "_childSaveLoad", saveLoad);
            Set(services, "_childHUD", hud);
            Set(services, "_childLevelLoader", levelLoader);
            Set(services, "_childAudioPlayer", audioPlayer);
            Set(services, "_childCamera", ServicesCamera(root, "CursorCamera", 3f, "Ignore Raycast"));
            Set(services, "_childGUICamera", ServicesCamera(root, "GUICamera", 2f, "GUI"));
            Set(services, "_childHUDCamera", ServicesCamera(root, "__HUDCamera", 1f, "HUD"));
            Set(services, "_exitWinPrefab", exitWindow);
        }

        // A services camera: one unit a pixel, at z -1000 looking down +z as the level camera is,
        // drawn over it (depth above 0) and seeing its own layer only. The cursor camera's layer,
        // Ignore Raycast, takes no clicks.
        private static Camera ServicesCamera(GameObject root, string name, float depth, string layer)
        {
            Camera camera = Camera(root, name);
            camera.transform.localPosition = new Vector3(0f, 0f, -1000f);
            camera.farClipPlane = 2000f;
            camera.depth = depth;
            camera.cullingMask = 1 << LayerMask.NameToLayer(layer);
            return camera;
        }

        // The software cursor on the cursor camera's layer, its explosion (off until Cursor.BlowUp)
        // and CursorManager's cursors: blank textures named after the fields.
        private static Cursor BuildCursor(GameObject root)
        {
            var go = Child(root, "__Cursor");
            go.AddComponent<MeshRenderer>();
            CursorManager manager = go.AddComponent<CursorManager>();
            foreach (FieldInfo field in typeof(CursorManager).GetFields())
                if (field.FieldType == typeof(Texture2D))
                    field.SetValue(manager, new Texture2D { name = field.Name });
            var explosion = Child(go, "explosion").AddComponent<ParticleEmitter>();
            explosion.emit = false;
            var cursor = go.AddComponent<Cursor>();
            Set(cursor, "_container", go.transform);
            Set(cursor, "_explosion", explosion);
            SetLayer(go, "Ignore Raycast");
            return cursor;
        }

        private static LevelLoader BuildLevelLoader(GameObject root, GameObject fade)
        {
            var loader = Child(root, "__LevelLoader");
            loader.AddComponent<SceneNames>().scenes = SceneNames;
            var levelLoader = loader.AddComponent<LevelLoader>();
            Set(levelLoader, "_fadeObjectPrefab", fade);
            return levelLoader;
        }

        private static AudioPlayer BuildAudioPlayer(GameObject root)
        {
            RegisterSounds();
            var audio = Child(root, "__AudioPlayer");
            var audioPlayer = audio.AddComponent<AudioPlayer>();
            foreach (string player in new[] { "_soundPlayer", "_ambientPlayer", "_musicPlayer", "_systemPlayer" })
                Set(audioPlayer, player, Child(audio, player.Trim('_')).AddComponent<AudioSource>());
            return audioPlayer;
        }

        // The fade overlay of LevelLoader, the HUD and the popup menu: a black quad over the view on
        // the GUI layer, whose alpha FadeCameraScript drives.
        private static GameObject BuildFadePrefab()
        {
            GameObject fade = Engine.CreatePrefab("Prefabs/HUD/Fade", "Fade");
            fade.transform.position = new Vector3(0f, 0f, -500f);
            fade.AddComponent<MeshFilter>();
            fade.AddComponent<MeshRenderer>().sharedMaterial = new Material { color = Color.black };
            fade.AddComponent<FadeCameraScript>();
            SetLayer(fade, "GUI");
            return fade;
        }

        // The exit window (Services' on a guarded quit, the popup menu's, the main menu's): a vignette
        // that fades in, and its OK and cancel buttons, on the GUI layer.
        private static GameObject BuildExitWindow()
        {
            GameObject window = Engine.CreatePrefab("Prefabs/ExitWindow", "ExitWindow");
            var exit = window.AddComponent<ExitWindow>();
            window.AddComponent<ExitWin_ViggnetionAdds>();
            Button(window, "okButton", new Vector3(-80f, -60f, -10f), exit, "OnOk");
            Control(window, "cancelButton", new Vector3(0f, -120f, -10f), new Vector2(100f, 40f))
                .Add<SendMessage>(a => { a.gameObject = Target(window); a.functionName = "Die"; });
            SetLayer(window, "GUI");
            return window;
        }

        // A child at a local position (Child keeps the world position, here the origin).
        private static GameObject Part(GameObject parent, string name, Vector3 localPosition = default(Vector3))
        {
            GameObject go = Child(parent, name);
            go.transform.localPosition = localPosition;
            return go;
        }

        // An EZ GUI button with its collider, invoking the method by name on the script.
        private static UIButton Button(GameObject parent, string name, Vector3 position, MonoBehaviour script, string method)
        {
            var go = Part(parent, name, position);
            go.AddComponent<BoxCollider>().size = new Vector3(100f, 40f, 1f);
            var button = go.AddComponent<UIButton>();
            button.scriptWithMethodToInvoke = script;
            button.methodToInvoke = method;
            return button;
        }

        // A player control as a scene holds one: a collider whose FSM goes from "Idle" to "Pressed" on
        // a click, and back once the actions added to the pressed state have finished.
        private static FsmState Control(GameObject parent, string name, Vector3 position, Vector2 size)
        {
            GameObject go = Part(parent, name, position);
            go.AddComponent<BoxCollider>().size = new Vector3(size.x, size.y, 1f);
            return Pressed(go);
        }

        // A column of 100 by 40 controls from (x, y) down, one an event, each sending it to the FSM
        // and named after the FSM's object and the event.
        private static void EventButtons(GameObject parent, PlayMakerFSM fsm, float x, float y, params string[] events)
        {
            foreach (string name in events)
            {
                Control(parent, fsm.name + name, new Vector3(x, y, 0f), new Vector2(100f, 40f))
                    .Add<SendMessage>(a => { a.gameObject = Target(fsm.gameObject); a.functionName = "SendEvent"; a.parameter = name; });
                y -= 50f;
            }
        }

        // The pressed state of a new click FSM on an object that has its collider.
        private static FsmState Pressed(GameObject go)
        {
            var fsm = go.AddComponent<PlayMakerFSM>();
            fsm.Fsm.AddState("Idle").AddTransition("MOUSE UP", "Pressed");
            return fsm.Fsm.AddState("Pressed").AddTransition("FINISHED", "Idle");
        }

        // A two-way switch: a collider whose FSM first reads the save (IsFullScreen or IsSystemCursor,
        // state "Get full screen" or "Get cursor") and rests in "Checked" or "Unchecked"; a click goes
        // to "Check" or "Uncheck", each click after to the other; the caller adds their actions.
        private static PlayMakerFSM Switch(GameObject parent, string name, Vector3 position, Vector2 size, bool cursor)
        {
            GameObject go = Part(parent, name, position);
            go.AddComponent<BoxCollider>().size = new Vector3(size.x, size.y, 1f);
            var fsm = go.AddComponent<PlayMakerFSM>();
            fsm.FsmVariables.Add(new FsmBool("on"));
            FsmState read = fsm.Fsm.AddState(cursor ? "Get cursor" : "Get full screen");
            if (cursor)
                read.Add<IsSystemCursor>(a => a.store = new FsmBool("on"));
            else
                read.Add<IsFullScreen>(a => a.store = new FsmBool("on"));
            read.Add<BoolTest>(a => { a.boolVariable = new FsmBool("on"); a.isTrue = FsmEvent.GetFsmEvent("Checked"); a.isFalse = FsmEvent.GetFsmEvent("Unchecked"); })
                .AddTransition("Checked", "Checked").AddTransition("Unchecked", "Unchecked");
            fsm.Fsm.AddState("Unchecked").AddTransition("MOUSE UP", "Check");
            fsm.Fsm.AddState("Checked").AddTransition("MOUSE UP", "Uncheck");
            fsm.Fsm.AddState("Check").AddTransition("MOUSE UP", "Uncheck");
            fsm.Fsm.AddState("Uncheck").AddTransition("MOUSE UP", "Check");
            return fsm;
        }

        // An FSM action's target: the given object rather than the FSM's owner.
        private static FsmOwnerDefault Target(GameObject go)
        {
            var target = new FsmOwnerDefault { OwnerOption = OwnerDefaultOption.SpecifyGameObject };
            target.GameObject.Value = go;
            return target;
        }

        // The same, aimed at the object the FSM's GameObject variable of this name holds.
        private static FsmOwnerDefault Target(string variable)
        {
            return new FsmOwnerDefault { OwnerOption = OwnerDefaultOption.SpecifyGameObject, GameObject = new FsmGameObject(variable) };
        }

        // An FSM that waits in "Idle" and goes, from any state, to the state named after each event.
        private static PlayMakerFSM Listen(GameObject go, params string[] events)
        {
            var fsm = go.AddComponent<PlayMakerFSM>();
            fsm.Fsm.AddState("Idle");
            foreach (string name in events)
            {
                fsm.Fsm.AddState(name);
                fsm.Fsm.AddGlobalTransition(name, name);
            }
            return fsm;
        }

        // The object and everything below it on the layer.
        private static void SetLayer(GameObject go, string layer)
        {
            go.layer = LayerMask.NameToLayer(layer);
            foreach (Transform child in go.transform)
                SetLayer(child.gameObject, layer);
        }
    }
}
