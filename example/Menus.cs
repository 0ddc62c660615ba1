using Actions;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The in-game menus (G16), on the GUI layer: the in-game menu the services FSM instantiates on
    /// Escape (Prefabs/HUD/IngameMenu: back, options and save-and-exit buttons, its options window with
    /// the options controls and exit-to-menu dialog), the pause window (Prefabs/HUD/PauseWindow: FSM and ModularWindow) and
    /// the level-jump menu F5 opens (Prefabs/QuickMenu: the entries' container top left, Prev and
    /// Next below it, an entry being a text whose FSM runs GoToLevel on MOUSE DOWN). Forge, a level
    /// ModularWindow names, holds cloth blinds, a shutter listening for Global_ModularClose and the
    /// quit guard's FSM ("Guard on", "Guard off", each with its button).
    /// </summary>
    public static partial class GameHost
    {
        private static void BuildMenus()
        {
            GameObject menu = Engine.CreatePrefab("Prefabs/HUD/IngameMenu", "IngameMenu");
            menu.transform.position = new Vector3(0f, 0f, -100f);
            var ingameMenu = menu.AddComponent<IngameMenu>();
            Set(ingameMenu, "_backToGameButton", MenuButton(menu, "backToGameButton", new Vector3(-200f, 100f, -1f)));
            Set(ingameMenu, "_optionsButton", MenuButton(menu, "optionsButton", new Vector3(-200f, 0f, -1f)));
            Set(ingameMenu, "_saveAndExitButton", MenuButton(menu, "saveAndExitButton", new Vector3(-200f, -100f, -1f)));
            Set(ingameMenu, "_optionsWindowPrefab", BuildOptionsWindow());

            GameObject dialog = Engine.CreatePrefab("Prefabs/HUD/ExitToMenuDialog", "ExitToMenuDialog");
            var exitToMenu = dialog.AddComponent<ExitToMenuDialog>();
            Set(exitToMenu, "_okButton", MenuButton(dialog, "okButton", new Vector3(-60f, -60f, -1f)));
            Set(exitToMenu, "_cancelButton", MenuButton(dialog, "cancelButton", new Vector3(60f, -60f, -1f)));
            Set(ingameMenu, "_exitToMenuDialogPrefab", dialog);
            SetLayer(menu, "GUI");
            SetLayer(dialog, "GUI");

            // The services FSM: Escape in a level (the HUD camera on), unless the open map or book
            // blocks it, and a guarded quit's Global_ESCopen open the in-game menu; the FSM keeps it
            // and stays until it is gone.
            var services = ((GameObject)Resources.Load("Prefabs/__Services")).GetComponent<PlayMakerFSM>();
            services.FsmVariables.Add(new FsmBool("inLevel"), new FsmGameObject("ingameMenu"));
            services.Fsm.GetState("Idle").Add<GetKeyDown>(a => { a.key = KeyCode.Escape; a.sendEvent = FsmEvent.GetFsmEvent("ESC"); })
                .AddTransition("ESC", "Check");
            services.Fsm.AddState("Check").Add<GetGUIcameraStatus>(a => a.StoreValue = new FsmBool("inLevel"))
                .Add<BoolTest>(a => { a.boolVariable = new FsmBool("inLevel"); a.isFalse = FsmEvent.GetFsmEvent("Blocked"); })
                .Add<BoolTest>(a =>
            {
                a.boolVariable = new FsmBool("00Sys_isESCBlocked");
                a.isTrue = FsmEvent.GetFsmEvent("Blocked");
                a.isFalse = FsmEvent.GetFsmEvent("Open");
            }).AddTransition("Blocked", "Idle").AddTransition("Open", "ESC open");
            services.Fsm.GetState("ESC open").Add<CreateObject>(a => { a.gameObject = menu; a.storeObject = new FsmGameObject("ingameMenu"); })
                .AddTransition("FINISHED", "Menu open");
            services.Fsm.AddState("Menu open").Add<GameObjectIsNull>(a => { a.gameObject = new FsmGameObject("ingameMenu"); a.isNull = FsmEvent.GetFsmEvent("Closed"); a.everyFrame = true; })
                .AddTransition("Closed", "Idle");

            GameObject pause = Engine.CreatePrefab("Prefabs/HUD/PauseWindow", "PauseWindow");
            Listen(pause, "Global_ModularClose");
            pause.AddComponent<ModularWindow>();
            SetLayer(pause, "GUI");

            BuildQuickMenu();
        }

        // The in-game menu's options window: the options controls (Options.cs), a unit 40 pixels, the
        // pins dragged through the services prefab's GUI camera (the view of its clone).
        private static GameObject BuildOptionsWindow()
        {
            GameObject window = Engine.CreatePrefab("Prefabs/HUD/OptionsWindow", "OptionsWindow");
            var services = (GameObject)Resources.Load("Prefabs/__Services");
            OptionsControls(window, services.transform.Find("GUICamera").GetComponent<Camera>(), 40f);
            SetLayer(window, "GUI");
            return window;
        }

        // A game Button: collider, sprite sheet (one frame a Button.State) and mesh.
        private static global::Button MenuButton(GameObject parent, string name, Vector3 position)
        {
            GameObject go = Part(parent, name, position);
            go.AddComponent<BoxCollider>().size = new Vector3(160f, 50f, 1f);
            go.AddComponent<MeshRenderer>().sharedMaterial = new Material { mainTexture = new Texture2D(640, 50) { name = name } };
            var frames = new Vector4[4];
            for (int i = 0; i < frames.Length; i++)
                frames[i] = new Vector4(i * 160f, 0f, 160f, 50f);
            Set(go.AddComponent<SpriteSheet>(), "_frames", frames);
            return go.AddComponent<global::Button>();
        }

        private static void BuildQuickMenu()
        {
            GameObject link = Engine.CreatePrefab("Prefabs/LinkScenePrefab", "LinkScenePrefab");
            link.AddComponent<TextMesh>();
            link.AddComponent<BoxCollider>();
            var fsm = link.AddComponent<PlayMakerFSM>();
            fsm.FsmVariables.Add(new FsmString("LevelName"));
            fsm.Fsm.AddState("Idle").AddTransition("MOUSE DOWN", "Go");
            fsm.Fsm.AddState("Go").Add<GoToLevel>(a => a.levelName = new FsmString("LevelName"));
            SetLayer(link, "GUI");

            GameObject root = Engine.CreatePrefab("Prefabs/QuickMenu", "QuickMenu");
            root.transform.position = new Vector3(0f, 0f, -200f);
            var quickMenu = root.AddComponent<QuickMenu>();
            quickMenu.LinkScenePrefab = link;
            quickMenu.Container = Part(root, "Container", new Vector3(-400f, 300f, 0f)).transform;
            quickMenu.PrevBtn = Button(root, "PrevBtn", new Vector3(-100f, -150f, 0f), quickMenu, "PrevPage").gameObject;
            quickMenu.NextBtn = Button(root, "NextBtn", new Vector3(100f, -150f, 0f), quickMenu, "NextPage").gameObject;
            SetLayer(root, "GUI");
        }

        private static void BuildForge()
        {
            SceneCamera();
            new GameObject("Blinds").AddComponent<InteractiveCloth>();
            Listen(new GameObject("Shutter"), "Global_ModularClose");
            var guard = new GameObject("QuitGuard").AddComponent<PlayMakerFSM>();
            guard.Fsm.AddState("Idle");
            Option(guard, "Guard on").Add<AppQuitActivate>(a => a._value = true);
            Option(guard, "Guard off").Add<AppQuitActivate>(a => a._value = false);
            EventButtons(guard.gameObject, guard, 400f, 300f, "Guard on", "Guard off");
        }
    }
}
