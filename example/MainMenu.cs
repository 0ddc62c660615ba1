using Actions;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The main menu (level 2): the menu root with its FSM, Menu and MainMenu; under it the player
    /// label, the greetings, the Play, credits, profiles and exit controls; and the prefabs Menu
    /// opens (the profiles window, the first-run name box, the error window; the fade object is the
    /// HUD's).
    /// </summary>
    public static partial class GameHost
    {
        private static void BuildMainMenu()
        {
            SceneCamera();
            var root = new GameObject("MainMenu");
            root.SetActive(false);
            PlayMakerFSM fsm = Listen(root, "Done", "ShowGameMode", "NewGamePlus", "CallProfileWin");
            GameObject label = MenuText(root, "PlayerLabel", 300f);
            MenuText(root, "HalloLabel", 250f).AddComponent<ProfileHalloLabel>()._id = 342;
            MenuText(root, "Greetings", 200f).AddComponent<MainMenuGreetings>()._welcomeID = 342;
            var menu = root.AddComponent<Menu>();
            root.AddComponent<MainMenu>();
            Button(root, "PlayButton", new Vector3(300f, 0f, 0f), menu, "OnPlayHandler");
            Control(root, "CreditsButton", new Vector3(300f, -100f, 0f), new Vector2(100f, 40f)).Add<LoadLevel>(a => a.levelName = "Credits");
            Button(root, "ProfilesButton", new Vector3(300f, -200f, 0f), menu, "CreateProfilesWindow");

            // The exit control opens the exit window and tells it the menu opened it (its OK saves nothing).
            FsmState exit = Control(root, "ExitButton", new Vector3(300f, -300f, 0f), new Vector2(100f, 40f));
            root.transform.Find("ExitButton").GetComponent<PlayMakerFSM>().FsmVariables.Add(new FsmGameObject("exitWindow"));
            exit.Add<CreateObject>(a => { a.gameObject = (GameObject)Resources.Load("Prefabs/ExitWindow"); a.storeObject = new FsmGameObject("exitWindow"); })
                .Add<SendMessage>(a => { a.gameObject = Target("exitWindow"); a.functionName = "OnMenu"; });
            Set(menu, "_playerLabel", label.GetComponent<TextMesh>());
            Set(menu, "_profilesWindowPrefab", BuildProfilesWindow());
            Set(menu, "_profilesAuto", BuildProfWinAutoPopup());
            Set(menu, "_fadeObjectPrefab", Resources.Load("Prefabs/HUD/Fade"));
            Set(menu, "_errorWinPrefab", Engine.CreatePrefab("Prefabs/Menu/ErrorWindow", "ErrorWindow"));

            // The menu first turns the GUI camera on (the popup menu's trip here turns it off) and
            // checks the current profile; without one the first-run name box opens.
            fsm.Fsm.StartState = "Check profile";
            fsm.Fsm.AddState("Check profile").Add<EnableBehaviour>(a => a.component = Services.GUICamera).Add<SendMessage>(a => a.functionName = "CheckExistingOfCurrentProfile").AddTransition("FINISHED", "Check");
            fsm.Fsm.GetState("CallProfileWin").Add<SendMessage>(a => a.functionName = "CreateOnlyNameInput").AddTransition("FINISHED", "Check");

            // The mode choice a new profile's Play shows: a control a mode, each sending its name.
            GameObject modes = Part(root, "GameModes", new Vector3(0f, -150f, -2f));
            fsm.Fsm.GetState("ShowGameMode").Add<ActivateGameObject>(a => a.gameObject = Target(modes));
            foreach (var mode in new[] { ("Casual", -200f), ("Expert", 0f), ("Hard", 200f) })
                Control(modes, mode.Item1, new Vector3(mode.Item2, 0f, 0f), new Vector2(150f, 40f))
                    .Add<SendMessage>(a => { a.gameObject = Target(root); a.functionName = "OnModeOk"; a.parameter = mode.Item1; });
            modes.SetActive(false);

            // With no profile the player label shows line 30, else the current name.
            FsmOwnerDefault target = Target(label);
            fsm.FsmVariables.Add(new FsmString("userName"));
            fsm.Fsm.AddState("Check").Add<FireEventOnDefaultMode>(a => a.fireEvent = FsmEvent.GetFsmEvent("NoProfile"))
                .AddTransition("NoProfile", "No name").AddTransition("FINISHED", "User name");
            fsm.Fsm.AddState("No name").Add<SetTextMeshValue>(a => { a._gameObject = target; a._stringId = 30; });
            fsm.Fsm.AddState("User name").Add<GetCurrentUserName>(a => a.store = new FsmString("userName"))
                .Add<SetTextMeshValue>(a => { a._gameObject = target; a._value = new FsmString("userName"); })
                .AddTransition("FINISHED", "Mode");
            // Then the menu branches on the profile's mode.
            fsm.FsmVariables.Add(new FsmBool("expert"));
            fsm.Fsm.AddState("Mode").Add<IsExpertMode>(a => a.store = new FsmBool("expert"))
                .Add<BoolTest>(a => { a.boolVariable = new FsmBool("expert"); a.isTrue = FsmEvent.GetFsmEvent("Expert"); a.isFalse = FsmEvent.GetFsmEvent("Other"); })
                .AddTransition("Expert", "Expert").AddTransition("Other", "Other mode");
            fsm.Fsm.AddState("Expert");
            fsm.Fsm.AddState("Other mode");
            root.SetActive(true);
        }

        private static GameObject MenuText(GameObject parent, string name, float y)
        {
            GameObject go = Part(parent, name, new Vector3(0f, y, 0f));
            go.AddComponent<TextMesh>();
            go.AddComponent<MeshRenderer>();
            return go;
        }

        // The profiles window (Menu puts it at (-12, -90)): labels from local (-40, 130) downwards,
        // the bullet, Create, Delete and Done below the seventh, the creator panel with its OK
        // button; the name-check a taken name opens, whose OK in front of the window closes it.
        private static GameObject BuildProfilesWindow()
        {
            GameObject window = Engine.CreatePrefab("Prefabs/Menu/ProfilesWindow", "ProfilesWindow");
            var profiles = window.AddComponent<ProfilesWindow>();
            GameObject creator = Part(window, "ProfileNewCreator", new Vector3(0f, 0f, 1f));
            GameObject label = Engine.CreatePrefab("Prefabs/Menu/ProfileLabel", "ProfileLabel");
            label.AddComponent<TextMesh>();
            label.AddComponent<BoxCollider>().size = new Vector3(200f, 30f, 1f);
            label.AddComponent<ProfileLabel>();
            Set(profiles, "_skin", new GUISkin());
            Set(profiles, "_overGUICursor", new Texture2D { name = "overGUICursor" });
            Set(profiles, "_bullet", Part(window, "bullet", new Vector3(-160f, 130f, -2f)));
            Set(profiles, "_profileNewCreator", creator);
            Set(profiles, "_profileLabelPrefab", label);
            GameObject nameCheck = Engine.CreatePrefab("Prefabs/Menu/NameCheck", "NameCheck");
            Control(nameCheck, "okButton", new Vector3(0f, -50f, -5f), new Vector2(100f, 40f)).Add<DestroyObject>(a => a.gameObject = nameCheck);
            Set(profiles, "_nameCheckPrefab", nameCheck);
            Set(profiles, "_createButton", Button(window, "createButton", new Vector3(-150f, -160f, -2f), profiles, "Invoke_NewPress").gameObject);
            Set(profiles, "_deleteButton", Button(window, "deleteButton", new Vector3(0f, -160f, -2f), profiles, "Invoke_DeletePress").gameObject);
            Set(profiles, "_newProfileOkButton", Button(creator, "okButton", new Vector3(0f, -50f, 0f), profiles, "Invoke_CreatePress").gameObject);
            Button(window, "doneButton", new Vector3(150f, -160f, -2f), profiles, "Invoke_DONE");
            return window;
        }

        // The first-run name box (at the origin) and its OK button.
        private static GameObject BuildProfWinAutoPopup()
        {
            GameObject box = Engine.CreatePrefab("Prefabs/Menu/ProfWinAutoPopup", "ProfWinAutoPopup");
            var popup = box.AddComponent<ProfWinAutoPopup>();
            Set(popup, "_skin", new GUISkin());
            Set(popup, "_overGUICursor", new Texture2D { name = "overGUICursor" });
            Set(popup, "_newProfileOkButton", Button(box, "okButton", new Vector3(0f, -50f, -2f), popup, "AddProfile").gameObject);
            return box;
        }
    }
}
