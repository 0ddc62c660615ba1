using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Example;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test starts from an empty scene, with HOME in a fresh temporary folder; the working
    /// folder (where the debug overlay writes) is one temporary folder for the whole run.
    /// </summary>
    public abstract class SceneTest : IDisposable
    {
        private static readonly string WorkFolder = Directory.CreateTempSubdirectory("game-work").FullName;
        private static readonly List<KeyValuePair<FieldInfo, object>> FreshStatics = ReadStatics();
        protected readonly string Home;

        protected SceneTest()
        {
            Directory.SetCurrentDirectory(WorkFolder);
            Fresh();
            Home = Directory.CreateTempSubdirectory("game-home").FullName;
            Environment.SetEnvironmentVariable("HOME", Home);
        }

        // The game's and Core's statics (profiles held, counts, event handlers) outlive
        // Engine.Reset: each test gets them back as a fresh run has them. ServiceFactory reads
        // the language file once per process, as the game does, and stays as it is.
        private static List<KeyValuePair<FieldInfo, object>> ReadStatics()
        {
            var fields = new List<KeyValuePair<FieldInfo, object>>();
            foreach (Assembly assembly in new[] { typeof(Services).Assembly, typeof(global::Core.Localizator.LocalizatorManager).Assembly })
                foreach (Type type in assembly.GetTypes())
                    if (!type.ContainsGenericParameters && type.Name != "ServiceFactory")
                        foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (!field.IsLiteral && !field.IsInitOnly)
                                fields.Add(new KeyValuePair<FieldInfo, object>(field, field.GetValue(null)));
            return fields;
        }

        private static void Fresh()
        {
            Engine.Reset();
            foreach (var field in FreshStatics)
                field.Key.SetValue(null, field.Value);
        }

        // The game quit and started again on the same HOME.
        protected static void Restart()
        {
            Fresh();
            StartGame();
        }

        public virtual void Dispose()
        {
            Engine.Reset();
        }

        protected static void Press(KeyCode key)
        {
            GameHost.Press(key);
        }

        // The mouse to a screen point, one frame to hover, then a press and a release frame.
        protected static void ClickScreen(Vector3 screen, int button = 0)
        {
            Input.SetMousePosition(screen);
            Engine.RunFrame();
            Input.SetMouseButton(button, true);
            Engine.RunFrame();
            Input.SetMouseButton(button, false);
            Engine.RunFrame();
        }

        // A click on a world point as the camera (Camera.main by default) shows it.
        protected static void Click(Vector3 world, Camera camera = null)
        {
            ClickScreen((camera ?? Camera.main).WorldToScreenPoint(world));
        }

        protected static void Click(GameObject target, Camera camera = null)
        {
            BoxCollider box = target.GetComponent<BoxCollider>();
            Click(box != null ? target.transform.TransformPoint(box.center) : target.transform.position, camera);
        }

        protected static void Type(string keys)
        {
            GameHost.TypeKeys(keys);
        }

        // The game brought up as a run starts: the first scene, whose FSM creates the services root.
        protected static void StartGame()
        {
            GameHost.Setup();
            Application.LoadLevel(0);
            Engine.RunFrames(2);
        }

        // From the splash, a new game by input: the splash clicked away, a name typed in the
        // first-run box, Play, the mode (Casual unless named), the intro's slides clicked through
        // to the first level.
        protected static void NewGame(string mode = "Casual")
        {
            ClickAndWait("Splash", 2);
            Type("Ann");
            Press(KeyCode.Return);
            ClickAndWait("PlayButton", 15);
            ClickAndWait(mode, 60);
            for (int slide = 0; slide < 3; slide++)
                ClickAndWait("SlideShow", 30);
            Engine.RunFrames(60);
        }

        // A scene by its name, then the frames it is given.
        protected static void Load(string scene, int frames = 2)
        {
            Application.LoadLevel(GameHost.LevelIndex(scene));
            Engine.RunFrames(frames);
        }

        protected static T Load<T>(string scene) where T : Component
        {
            Load(scene);
            return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
        }

        protected static string FsmState(Component owner)
        {
            return owner.GetComponent<PlayMakerFSM>().ActiveStateName;
        }

        protected static string FsmState(string name)
        {
            return GameObject.Find(name).GetComponent<PlayMakerFSM>().ActiveStateName;
        }

        protected static FsmBool Global(string name)
        {
            return FsmVariables.GlobalVariables.GetFsmBool(name);
        }

        // The exceptions logged from now on.
        protected static List<string> Exceptions()
        {
            var exceptions = new List<string>();
            Application.RegisterLogCallback((text, trace, type) => { if (type == LogType.Exception) exceptions.Add(text); });
            return exceptions;
        }

        // A click, then time for the move it starts.
        protected static void ClickAndWait(GameObject target, int frames = 40)
        {
            Click(target);
            Engine.RunFrames(frames);
        }

        protected static void ClickAndWait(string name, int frames)
        {
            ClickAndWait(GameObject.Find(name), frames);
        }

        // The piece taken by the mouse, carried to a world point while held, and let go there (as the
        // given camera sees them, the main one by default).
        protected static void Drag(GameObject piece, Vector3 to, Camera camera = null)
        {
            camera = camera ?? Camera.main;
            Input.SetMousePosition(camera.WorldToScreenPoint(piece.transform.position));
            Engine.RunFrame();
            Input.SetMouseButton(0, true);
            Engine.RunFrame();
            Input.SetMousePosition(camera.WorldToScreenPoint(to));
            Engine.RunFrame();
            Input.SetMouseButton(0, false);
            Engine.RunFrame();
        }

        // A tool lying in the level taken by a click: its flight to the bar, with the caption it
        // stops under clicked away.
        protected static void PickUp(string tool)
        {
            ClickAndWait(tool, 26);
            ClickScreen(new Vector3(100f, 100f));
            Engine.RunFrames(27);
        }

        // The HUD's skip button, which a mini-game's level shows, clicked (it takes the click once
        // it has charged).
        protected static void Skip()
        {
            Click(GameObject.Find("__Services/__HUD/skipButton/button"), Services.HUDCamera);
        }

        // A level by its name, then its control entering the mini-game, and the frames the game
        // takes to start.
        protected static void Enter(string level, string game)
        {
            Load(level);
            ClickAndWait("Enter " + game, 5);
        }

        // After the time a won mini-game shows its end: the player back in its level, the HUD out
        // of mini-game mode.
        protected static void AssertBackIn(string level)
        {
            Engine.RunFrames(110);
            Assert.Equal(level, Application.loadedLevelName);
            Assert.True(GameObject.Find("__Services/__HUD/panel").collider.enabled);
        }

        protected string WriteFile(string name, string text)
        {
            string path = Path.Combine(Home, name);
            File.WriteAllText(path, text);
            return path;
        }

        // A control of the popup strip's panel, shown by hovering the game menu strip's tab.
        protected static GameObject Strip(string control)
        {
            Input.SetMousePosition(Camera.main.WorldToScreenPoint(GameObject.Find("GameMenu/tab").transform.position));
            Engine.RunFrame();
            return GameObject.Find("GameMenu/IngamePopUpMenu/panel/" + control);
        }

        // The popup strip's trip to the main menu (it saves the level), then Play back into it.
        protected static void MenuTrip()
        {
            Click(Strip("menuButton"));
            Engine.RunFrames(60);
            ClickAndWait("Splash", 2);
            ClickAndWait("PlayButton", 60);
        }
    }
}
